/*
 * Keeps this object active at start only on a random roll whose odds grow with the score
 * multiplier.
 */
using UnityEngine;

public class activeScript : MonoBehaviour {

	int randomNum;
	public float threshold = 10f;


	void Start ()
	{
		randomNum = Random.Range(1, 101);
		// Rolls 1 to 100; with threshold 10 at x3 the limit is 30, so about a 30% chance.
		if(randomNum <= threshold * gameMasterScript.scoreMultiplier)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	}
}
