/*
 * Handles coin pickups. When the player enters the trigger, it spawns a particle on the player and
 * destroys the whole pickup. It then adds to the static run counters in gameMasterScript and to
 * the saved PlayerPrefs totals. A coin tagged redCoin scores more and does not feed the multiplier
 * meter.
 */
using UnityEngine;

public class coinScript : MonoBehaviour {

	public GameObject thePlayer;
	public GameObject collectParticle;
	public GameObject redCollectParticle;

	void Start()
	{
		// Particle templates are found by tag at start, so objects with those tags must exist in
		// the scene.
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		collectParticle = GameObject.FindGameObjectWithTag("coinParticle");
		redCollectParticle = GameObject.FindGameObjectWithTag("redCoinParticle");
	}

	void OnTriggerEnter(Collider col)
	{
		if(gameObject.tag != "redCoin")
		{
			if(col.tag == "Player")
			{
				// The particle is parented to the player, so it follows the player.
				Instantiate(collectParticle, thePlayer.transform.position, thePlayer.transform.rotation, thePlayer.transform);
				Destroy(gameObject.transform.parent.gameObject);
				gameMasterScript.scoreAmount += 5f * gameMasterScript.scoreMultiplier;

				//PlayerPrefs Score Adding
				PlayerPrefs.SetFloat("totalScore", PlayerPrefs.GetFloat("totalScore") + (5f * gameMasterScript.scoreMultiplier));

				// Each coin adds 10 to the meter; gameMasterScript turns overflow past 100 into
				// the next multiplier.
				gameMasterScript.multiplierAmount += 10f;
				gameMasterScript.coinsCollected += 1;

				PlayerPrefs.SetInt("Bank", PlayerPrefs.GetInt("Bank") + 1);
				PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 1);
			}
		}
		else if(gameObject.tag == "redCoin")
		{
			if(col.tag == "Player")
			{
				Instantiate(redCollectParticle, thePlayer.transform.position, thePlayer.transform.rotation, thePlayer.transform);
				Destroy(gameObject.transform.parent.gameObject);
				gameMasterScript.scoreAmount += 200f * gameMasterScript.scoreMultiplier;

				//PlayerPrefs Score Adding
				PlayerPrefs.SetFloat("totalScore", PlayerPrefs.GetFloat("totalScore") + (50f * gameMasterScript.scoreMultiplier));


				gameMasterScript.coinsCollected += 1;

				PlayerPrefs.SetInt("Bank", PlayerPrefs.GetInt("Bank") + 1);
				PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 1);
			}
		}
	}
}
