using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Lista : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private Animator animator;
    private bool isHide;
    private float timel;
    private bool flagInit;
    
    public static float timeList = 2f;

    public Text[] txtLista;

    void Awake()
    {
        flagInit = true;
       
    }

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        timel = timeList;

        //Passando o nome dos aparelhos a serem usados para o prefab texto 
        txtLista[0].text = "Level " + GCScript.contLvl.ToString() ;
        // Assumes toList already holds at least three names, filled in the spawner's Awake.
        txtLista[1].text = ObjectsSpawnScript.toList[0];
        txtLista[2].text = ObjectsSpawnScript.toList[1];
        txtLista[3].text = ObjectsSpawnScript.toList[2];
    }

    // Update is called once per frame
    void Update()
    {
        // The hide flag is only pushed when no transition is running, so a toggle mid-transition
        // waits for it to finish.
        if (!animator.IsInTransition(0))
            animator.SetBool("hide", isHide);

        // Hides the list automatically once after timeList seconds; until then taps do nothing.
        if(timel < 0 && flagInit)
        {
            isHide = true;
            flagInit = false;
        }

        timel = timel - Time.deltaTime;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // After the first auto-hide, each tap toggles the list open or closed.
        if (!flagInit)
        {
            isHide = !isHide;
        }
    }

}
