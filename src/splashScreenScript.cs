/*
 * Button handler that loads the mainMenu scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreenScript : MonoBehaviour
{
    public void loadMainMenu(){
        SceneManager.LoadSceneAsync("mainMenu");
    }
}
