/*
 * Ends the run on the player's first contact with an Obstacle-tagged collider. It knocks the body
 * forward along z, turns off gravity and the movement script, sets the shared crash flag, retags
 * itself Obstacle and plays the crash sound.
 */
using UnityEngine;

public class playerCollision : MonoBehaviour
{
    public playerMovement movementScript;
    public static bool collisionDetected;
    Rigidbody rb;
    public AudioSource sfxManager;
    public AudioClip crashSound;
    void Start()
    {
        rb=GetComponent<Rigidbody>();
        // The flag is static, so it is reset at start.
        collisionDetected=false;
    }

    void OnCollisionEnter(Collision col){
        if(col.collider.tag=="Obstacle" && collisionDetected==false){
            rb.drag=0;
            rb.AddForce(0,0,playerMovement.fovNum+gameMasterScript.scoreMultiplier/10, ForceMode.Impulse);
            rb.useGravity=false;

            movementScript.enabled=false;
            collisionDetected=true;
            this.gameObject.tag="Obstacle";
            sfxManager.PlayOneShot(crashSound);
        }
    }
}
