using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalPointsScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Reads the static score left by the last level, so it must run after play has ended.
        gameObject.GetComponent<Text>().text = GCScript.pontos.ToString();
    }

    // Update is called once per frame
    void Update() { }
}
