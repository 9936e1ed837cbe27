/*
 * Plays efxSource when it is idle and vibrates the device. After the clip's length times
 * Time.timeScale, it loads the GameOver scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class wavesScript : MonoBehaviour
{
    public AudioSource efxSource;

    // Runs only once the game-over screen that holds this script is shown.
    void Update()
    {
        GameOverFunc();
    }

    void GameOverFunc()
    {
        if (!efxSource.isPlaying)
        {
            efxSource.Play();
            // Play sets isPlaying, so later frames skip this branch while the clip runs.
            StartCoroutine(stop(efxSource.clip.length * Time.timeScale));
        }
    }

    IEnumerator stop(float waitTime)
    {
        Handheld.Vibrate();
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene("GameOver");
    }
}
