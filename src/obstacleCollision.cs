/*
 * Frees an obstacle from its parent and stops its Animator when the player hits it, or when any
 * Obstacle-tagged collider hits it once the player has crashed.
 */
using UnityEngine;

public class obstacleCollision : MonoBehaviour
{
    public Rigidbody rb;
    void Start()
    {
        rb=GetComponent<Rigidbody>();
        rb.useGravity=false;
    }

    void OnCollisionEnter(Collision col){
        if(col.collider.tag=="Player"){
            this.gameObject.transform.parent=null;
            if(this.gameObject.GetComponent<Animator>()!=null)
                this.gameObject.GetComponent<Animator>().enabled=false;
        }
        else if(playerCollision.collisionDetected && col.collider.tag=="Obstacle"){
            // After a crash the player itself is tagged Obstacle, so its later hits land in this
            // branch.
            this.gameObject.transform.parent=null;
            if(this.gameObject.GetComponent<Animator>()!=null)
                this.gameObject.GetComponent<Animator>().enabled=false;
        }
    }
}
