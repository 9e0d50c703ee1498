/*
 * Loads the named scene directly; the static fields name the game and menu scenes.
 */
using UnityEngine.SceneManagement;

public class SceneTransition : SingletonMono<SceneTransition>
{
    public static string GameScene = "Game";
    public static string MenuScene = "Menu";

    public void PlayTransition(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
