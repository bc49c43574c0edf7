/*
 * Starts a level by storing it in GameStart.level and loading scene 1.
 */
using UnityEngine.SceneManagement;

public class Menu
{
    //开始某一关
    public static void PlayGame(int level)
    {
        GameStart.level = level;
        SceneManager.LoadScene(1);
    }
}
