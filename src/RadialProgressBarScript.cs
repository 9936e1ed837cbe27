using UnityEngine;
using UnityEngine.UI;

public class RadialProgressBarScript : MonoBehaviour
{
    public Image fillImg;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Image assigned in the Inspector with the one on this object.
        fillImg = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
