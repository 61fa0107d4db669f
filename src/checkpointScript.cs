/*
 * Measures how far this object has moved along negative z and saves that distance, and any new
 * record, to PlayerPrefs every frame. At start it places the world markers and the slider from the
 * saved values.
 */
using UnityEngine;
using UnityEngine.UI;

public class checkpointScript : MonoBehaviour {

	public GameObject checkpoint;
	public GameObject distMarker;
	public Slider distMeter;
	public Image checkpointMarker;
	/// <summary>
	/// Static so gameMasterScript can read it for its distance text.
	/// </summary>
	public static float distanceTraveled;



	void Start()
	{
		distanceTraveled = 0;

		// Both world markers use the same -45 z offset on top of the saved distance.
		checkpoint.transform.position = new Vector3(0,0,-45f + PlayerPrefs.GetFloat("distTraveled"));
		distMarker.transform.position = new Vector3(0,0,-45f + PlayerPrefs.GetFloat("longestDistTraveled"));

		distMeter.maxValue = PlayerPrefs.GetFloat("longestDistTraveled");
		// The marker's height is scaled so the record distance maps to 300 units; with no record
		// yet it stays at 0.
		checkpointMarker.rectTransform.anchoredPosition = new Vector2(0, PlayerPrefs.GetFloat("longestDistTraveled") > 0 ? PlayerPrefs.GetFloat("distTraveled") / (PlayerPrefs.GetFloat("longestDistTraveled")/ 300f) : 0);
	}


	void Update ()
	{
		// Forward is negative z, so z = -30 reads as 30.
		distanceTraveled = transform.position.z*-1;

		PlayerPrefs.SetFloat("distTraveled", distanceTraveled);

		if(distanceTraveled > PlayerPrefs.GetFloat("longestDistTraveled"))
		{
			PlayerPrefs.SetFloat("longestDistTraveled", distanceTraveled);
			distMarker.transform.position = new Vector3(0,0,-45f);
		}
		distMeter.value = distanceTraveled;
	}
}
