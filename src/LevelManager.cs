/*
 * Plays the map music, and stores a chosen level number globally before loading the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    void Start()
    {
        SoundManager.PlayMusic(MFX.Map, true);
    }

    public void GoToLevel(int level)
    {
        GlobalScript.Instance.levelNumber = level;
        SceneManager.LoadScene("Game");
    }
}
