/*
 * Waits three seconds, then loads the level1 scene, replacing the current scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        StartCoroutine(Splash());
    }

    private IEnumerator Splash()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("level1", LoadSceneMode.Single);
    }
}
