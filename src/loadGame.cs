/*
 * Loads the scene named in sceneName asynchronously when its button calls it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadGame : MonoBehaviour {

	public string sceneName;

	public void loadGameScene()
	{
		SceneManager.LoadSceneAsync(sceneName);
	}
}
