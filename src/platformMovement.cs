/*
 * Moves the object toward negative z by the player's shared speedLimit every frame, and stops once
 * the player rings out or crashes.
 */
using UnityEngine;

public class platformMovement : MonoBehaviour
{
    public Vector3 tempTransform;
    public float platformSpeed=0.15f;

    void Update()
    {
        platformSpeed = playerMovement.speedLimit;
        if(!playerMovement.ringOut && !playerCollision.collisionDetected){
            tempTransform=transform.position;
            tempTransform.z -=platformSpeed;
            transform.position=tempTransform;
        }
    }
}
