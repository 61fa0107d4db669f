/*
 * Steers the player every frame. Horizontal input sets a sideways force that FixedUpdate applies.
 * Vertical input raises or lowers the shared speedLimit that platforms scroll by, and widens or
 * narrows the field of view to match. Score grows fastest while accelerating and is also added to
 * the saved totalScore. Update also handles the Cancel pause toggle, the Fire2 toolbar and
 * ring-outs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playerMovement : MonoBehaviour
{
    public Rigidbody rb;
    public Camera playerCam;
    public static float fovNum,speedLimit;
    float cruiseTimer;
    public float strafeSpeed;
    public static bool ringOut;
    public static float camLag;
    public playerMovement thisScript;
    public Animator pauseAnim;
    public static bool gamePaused;
    public Animator toolbarAnim;

    public AudioSource pauseMusicManager,musicManager,sfxManager,rainAudioManager;
    public AudioClip pauseSound,pauseSoundReversed,crashSound;

    public GameObject resumeButton;
    void Start()
    {
        rb=GetComponent<Rigidbody>();
        ringOut=false;
        camLag=0.05f;
        cruiseTimer=0;
        gamePaused=false;
    }

    void Update()
    {
        if(Input.GetAxisRaw("Horizontal")!=0 && gamePaused==false){
            // With keyboard keys the raw axis is -1, 0 or 1, so strafeSpeed becomes -110, 0 or
            // 110.
            strafeSpeed = Input.GetAxisRaw("Horizontal")*110;
        }
        else{
            strafeSpeed = 0;
        }

        if(Input.GetAxisRaw("Vertical")>0 && gamePaused==false){
            // Score only grows while cruiseTimer is below 3.5. Braking raises the timer by
            // deltaTime up to a clamp of 5, so long braking stops scoring until acceleration or
            // coasting lowers it.
            if(cruiseTimer < 3.5f){
                // Accelerating earns 7.5 per second times the multiplier, and the same amount is
                // added to the saved total.
                gameMasterScript.scoreAmount+=Time.deltaTime * gameMasterScript.scoreMultiplier * 7.5f;
                PlayerPrefs.SetFloat("totalScore",PlayerPrefs.GetFloat("totalScore") + Time.deltaTime * gameMasterScript.scoreMultiplier * 7.5f);
            }
            speedLimit+=0.1f*Time.deltaTime;
            fovNum+=0.125f;
            camLag+=0.0001f;
            cruiseTimer-=Time.deltaTime*1.25f;
        }
        else if(Input.GetAxisRaw("Vertical")<0 && gamePaused==false){
            if(cruiseTimer < 3.5f){
                gameMasterScript.scoreAmount+=Time.deltaTime * gameMasterScript.scoreMultiplier * 2.5f;
                PlayerPrefs.SetFloat("totalScore",PlayerPrefs.GetFloat("totalScore") + Time.deltaTime * gameMasterScript.scoreMultiplier * 2.5f);
            }
            speedLimit-=0.1f*Time.deltaTime;
            fovNum-=0.125f;
            camLag-=0.0001f;
            cruiseTimer+=Time.deltaTime;
        }
        else if(gamePaused==false){
            if(cruiseTimer < 3.5f){
                gameMasterScript.scoreAmount+=Time.deltaTime * gameMasterScript.scoreMultiplier * 5f;
                PlayerPrefs.SetFloat("totalScore",PlayerPrefs.GetFloat("totalScore") + Time.deltaTime * gameMasterScript.scoreMultiplier * 5f);
            }
            // With no vertical input, speedLimit drifts toward 0.125 + 0.025 × multiplier at 0.1
            // per second; for example, a multiplier of 2 gives a target of 0.175.
            if(speedLimit>0.125f+0.025f*gameMasterScript.scoreMultiplier){
                speedLimit-=0.1f*Time.deltaTime;
            }
            else if(speedLimit<0.125f+0.025f*gameMasterScript.scoreMultiplier){
                speedLimit+=0.1f*Time.deltaTime;
            }

            // Field of view and camLag ease back toward 70 and 0.05 by fixed steps each frame.
            if(fovNum>70){
                fovNum-=0.125f;
            }
            else if(fovNum<70){
                fovNum+=0.125f;
            }

            if(camLag>0.05f){
                camLag-=0.005f;
            }
            else if(camLag<0.05f){
                camLag+=0.005f;
            }
            cruiseTimer-=Time.deltaTime;
        }

        //pause menu
        if(gamePaused==true){
            // A speedLimit of zero stops the platforms while paused. On resume the clamp below
            // lifts it back to its minimum.
            speedLimit=0;
            resumeButton.SetActive(true);
        }
        else{
            Time.timeScale=1;
            resumeButton.SetActive(false);
        }
        if (Input.GetButtonDown("Cancel") && gamePaused==false) 
        {
            // Setting timeScale to 0 freezes physics and deltaTime, but Update keeps running and
            // still reads Cancel.
            gamePaused=true;
            Time.timeScale=0;
            pauseAnim.SetBool("paused",true);
            musicManager.Pause();
            rainAudioManager.Pause();
            sfxManager.PlayOneShot(pauseSound);
            pauseMusicManager.Play();
        }
        else if(Input.GetButtonDown("Cancel") && gamePaused==true){
            gamePaused=false;
            Time.timeScale=1;
            pauseAnim.SetBool("paused",false);
            pauseMusicManager.Stop();
            sfxManager.PlayOneShot(pauseSoundReversed);
            musicManager.UnPause();
            rainAudioManager.UnPause();
        } 

        //toolbar
        if(Input.GetButtonUp("Fire2") && !toolbarAnim.GetBool("toolbarOpen") && !gamePaused){
            toolbarAnim.SetBool("toolbarOpen",true);
        }
        else if(Input.GetButtonUp("Fire2") && toolbarAnim.GetBool("toolbarOpen") && !gamePaused){
            toolbarAnim.SetBool("toolbarOpen",false);
        }

        //ring out detection
        if(transform.position.y < 0.8f){
            ringOut=true;
            rb.drag=0;
            thisScript.enabled=false;
            sfxManager.PlayOneShot(crashSound);
        }

        if(gamePaused==false){
            // Keeps speed within 0.025–0.225 plus 0.025 × multiplier. This is skipped while paused
            // so the zero set above holds.
            speedLimit=Mathf.Clamp(speedLimit,0.025f+0.025f*gameMasterScript.scoreMultiplier,0.225f+0.025f*gameMasterScript.scoreMultiplier);
        }
        playerCam.fieldOfView=fovNum;

        
        fovNum=Mathf.Clamp(fovNum,60,80);
        camLag=Mathf.Clamp(camLag,0.04f,0.075f);
        cruiseTimer=Mathf.Clamp(cruiseTimer,0,5f);

        // Resets rotation every frame so collisions cannot tip the player.
        transform.rotation=Quaternion.Euler(0,0,0);
    }

    void FixedUpdate(){
        // Inside FixedUpdate, deltaTime is the fixed step, so each step adds strafeSpeed × step to
        // the x velocity.
        rb.AddForce(strafeSpeed*Time.deltaTime, 0, 0,ForceMode.VelocityChange);
    }

    /// <summary>
    /// Called by the resume button; it does the same work as the Cancel resume branch.
    /// </summary>
    public void resumeButtonPress(){
        gamePaused=false;
        Time.timeScale=1;
        pauseAnim.SetBool("paused",false);
        pauseMusicManager.Stop();
        sfxManager.PlayOneShot(pauseSoundReversed);
        musicManager.UnPause();
        rainAudioManager.UnPause();
    }
}
