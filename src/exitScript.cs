using UnityEngine;
using UnityEngine.SceneManagement;

public class exitScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Escape maps to the Android back button; holding it reloads the splash screen.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("SplashScreen");
        }
    }
}
