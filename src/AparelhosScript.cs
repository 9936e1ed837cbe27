/*
 * Turns a held mouse press on this object into a timed charge. While the press is held, time grows
 * and fills fillImg, and releasing the press resets it. When the charge reaches timeAmt, the
 * object scores once into GCScript's shared points and counter, based on where its name sits in
 * ObjectsSpawnScript.toList.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AparelhosScript : MonoBehaviour
{
    //progress bar
    public GameObject LoadProgressbar;
    public Image fillImg;
    public float timeAmt = 10.0f;
    public float speed = 1.0f;

    //flags
    private bool flagPressed;
    private bool flagPluged;

    private float time;

    private void Awake()
    {
        flagPressed = false;
        // Starts true and is cleared after the single scoring pass, which hides the bar for good
        // and blocks any more charging or scoring.
        flagPluged = true;
        time = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        LoadProgressbar.SetActive(flagPressed);
    }

    // Update is called once per frame
    void Update()
    {
        if (flagPressed && flagPluged)
        {
            LoadProgressbar.SetActive(flagPressed);
        }
        else
        {
            LoadProgressbar.SetActive(false);
        }

        if (time < timeAmt && flagPressed && flagPluged)
        {
            // With the defaults, timeAmt 10 at speed 1, a hold of about 10 seconds fills the bar.
            time += speed * Time.deltaTime;
            fillImg.fillAmount = time / timeAmt;
        }
        else if (time >= timeAmt)
        {
            if (ObjectsSpawnScript.toList.Contains(gameObject.name) && flagPluged)
            {
                // The name in the current cont slot scores 25, and any other listed name scores
                // 10; either way cont advances.
                if (ObjectsSpawnScript.toList.IndexOf(gameObject.name) == GCScript.cont)
                {
                    GCScript.pontos += 25f;
                }
                else
                {
                    GCScript.pontos += 10f;
                }

                GCScript.cont += 1;
     
            }else if (!ObjectsSpawnScript.toList.Contains(gameObject.name) && flagPluged)
            {
                // An unlisted object costs 10 per level, and the total is clamped at zero.
                GCScript.pontos -= (10 * GCScript.contLvl);

                if (GCScript.pontos < 0)
                {
                    GCScript.pontos = 0;
                    
                }

            }

            flagPluged = false;
        }
    }

    void OnMouseDown()
    {
        flagPressed = true;
    }

    void OnMouseUp()
    {
        flagPressed = false;
        time = 0;
    }
}
