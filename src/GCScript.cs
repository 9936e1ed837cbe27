using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GCScript : MonoBehaviour
{

    public static float pontos;
    public Text txtPoints;
    //time
    private float timeLvl;
    
    //contadores
    public static int contLvl = 1;
    public static int cont;

    public float tempoLvl = 10.0f;

    // awake is called before the first frame update
    void Awake()
    {
        cont = 0;
        //ativacao do Game Over Screen
        timeLvl = tempoLvl + Lista.timeList;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //condicao para o jogador passar de fase
        if (cont >= 3)
        {
           // Three devices unplugged advance the level; contLvl is static, so it carries into the
           // reloaded scene.
           SceneManager.LoadScene("level1"); 
            contLvl = contLvl + 1;
        }

        //condicao para o game over 
        if (timeLvl < 0)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Debug.Log("Game Over");
        }

        //timer
        txtPoints.text = pontos.ToString();
        // Drain rate scales with level: at level 2, one real second removes 0.2 from the timer.
        timeLvl = timeLvl - Time.deltaTime * contLvl / 10;
        Debug.Log(timeLvl);
    }


}
