/*
 * Eases the camera toward a point offset from the player during physics steps. Once the run ends
 * by ring-out or collision, it stops following, sets the pause animator flag and switches to the
 * reflecting music.
 */
using UnityEngine;

public class followPlayer : MonoBehaviour {

	public Transform player;
	
	public Vector3 offset = new Vector3(0f, 2f, -5f);
	private Vector3 desiredPosition;

	public Animator pauseAnim;

	public AudioSource musicManager;
	public AudioClip reflectingMusic;

	private Vector3 velocity = Vector3.zero;



	void Start ()
	{		
		velocity = Vector3.zero;
	}


	void Update ()
	{
		// The target is computed in Update and consumed in FixedUpdate.
		desiredPosition = player.position + offset;
	}


	void FixedUpdate ()
	{

		if(playerMovement.ringOut == false && playerCollision.collisionDetected == false)
			smoothFollow();
		else
		{
			pauseAnim.SetBool("paused", true);

			musicManager.clip = reflectingMusic;
			// Checking isPlaying keeps the clip from restarting every physics step.
			if(musicManager.isPlaying == false)
				musicManager.Play();

		}	
	}

	void LateUpdate ()
	{
		if(playerMovement.ringOut == false && playerCollision.collisionDetected == false)
		{
		}
	}

	
	void smoothFollow()
	{
		// velocity carries SmoothDamp's state between calls and must persist, so it is a field,
		// not a local.
		transform.position = Vector3.SmoothDamp(transform.position, desiredPosition, ref velocity, playerMovement.camLag);
	}
}
