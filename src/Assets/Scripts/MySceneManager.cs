/*
 * Static shortcuts that load the Start, Hall or Game scene by name, or any named scene either
 * synchronously or asynchronously, through Unity's SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MySceneManager 
{
    public static void OpenStart()
    {
        SceneManager.LoadScene("Start");
    }


    public static void OpenHall()
    {
        SceneManager.LoadScene("Hall");
    }

    public static void OpenGame()
    {
        SceneManager.LoadScene("Game");
    }

    public static void OpenScene(string str)
    {
        SceneManager.LoadScene(str);
    }

    public static void LoadSceneAsync(string str)
    {
        // The AsyncOperation is discarded, so callers cannot wait on the load or track it.
        SceneManager.LoadSceneAsync(str);

    }

}
