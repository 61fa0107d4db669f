// A stand-in for the Unity engine: loading a scene replaces the current one before the next frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadSceneAsync(string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}
	}
}
