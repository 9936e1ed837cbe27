using System.Collections.Generic;
using UnityEngine;

public class ObjectsSpawnScript : MonoBehaviour
{
    //Pontos das posições
    Vector2[] spawns = new Vector2[5] { new Vector2(-83f, -27f), new Vector2(0f, -27f), new Vector2(83f, -27f), new Vector2(275f, -27f), new Vector2(358f, -27f) };

    //random numb lists pra garantir objetos únicos
    List<int> usedValues;
    
    //lista de nomes pra colocar no txt
    List<string> namesSpawned;
    public static List<string> toList;

    //controle dos filhos
    int childrenIException;
    Transform childrenTransform;


    //Awake is called before the first frame update
    void Awake()
    {
        namesSpawned = new List<string>();
        toList = new List<string>();
        usedValues = new List<int>();
        initFunc();
    }

    // Start is called before the first frame update
    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initFunc()
    {
        // Children 0 and 1 are always kept, and seeding them here keeps funcRandom from picking
        // them.
        usedValues.Add(0);
        usedValues.Add(1);

        int value;

        // Five slots are filled, but i is skipped past the slot after a child 2 or 6, so fewer
        // extra children may be placed.
        for (int i = 0; i < 5; i++)
        {
            //Verifying if there are childrens that needs to respect the position of the spawn
            value = funcRandom(2, 7, usedValues);
            // Children 2 and 6 are kept from both appearing together, otherwise both would claim
            // extra space.
            if(value == 2 && usedValues.Contains(6))
            {
                while (value == 2 || value == 6)
                {
                    value = funcRandom(2, 7, usedValues);
                }
            }else if(value == 6 && usedValues.Contains(2))
            {
                while(value == 2 || value == 6)
                {
                    value = funcRandom(2, 7, usedValues);
                }
            }

            //Verifying if the the spawns needs to be spaced
            if (i != 2)
            {
                positionObjects(i, value);
                if(value == 2 || value == 6)
                {
                    i++;
                }
            }
            else //Adding spacing to the second object
            {
                // Slot 2 never takes child 2 or 6, keeping that slot unspaced.
                while (value == 2 || value == 6)
                {
                    value = funcRandom(2, 7, usedValues);
                }
                positionObjects(i, value);
            }

            // Recording the value stops it being chosen again in later slots.
            usedValues.Add(value);
        }

        //Disable the unchoosed children and add the choosed ones in a name list
        for (int i = 0; i < 7; i++)
        {
            if (!usedValues.Contains(i)) 
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            else
            {
                // Only children 0 to 3 can go on the list, so at least three names exist from 0, 1
                // and one more.
                if (i < 4) namesSpawned.Add(gameObject.transform.GetChild(i).gameObject.name);
            }
        }

        List<int> usedIndex = new List<int>();

        // Picks three distinct names in random order; this order defines the full-point sequence.
        for (int i = 0; i < 3; i++)
        {
            int rand = Random.Range(0, namesSpawned.Count);
            while (usedIndex.Contains(rand)) rand = Random.Range(0, namesSpawned.Count);
            usedIndex.Add(rand);
            toList.Add(namesSpawned[rand]);
        }
    }

    /// <summary>
    /// Range is init inclusive to fim exclusive; loops forever if every value is excluded.
    /// </summary>
    int funcRandom(int init, int fim, List<int> valuesException)
    {
        int value = Random.Range(init, fim);

        while (valuesException.Contains(value)) value = Random.Range(init, fim);

        return value;
    }

    void positionObjects(int i, int childrenIndex)
    {
        childrenTransform = gameObject.transform.GetChild(childrenIndex);

        if (childrenIndex == 2)
        {
            float valueSpacing;

            // Child 2 shifts 15 in slot 1 and 50 elsewhere, e.g. slot 0 puts it at x -33.
            if (i == 1) valueSpacing = 15;
            else valueSpacing = 50;

            childrenTransform.localPosition = new Vector2(spawns[i].x + valueSpacing, spawns[i].y);
        }else if(childrenIndex == 6)
        {
            childrenTransform.localPosition = new Vector2(spawns[i].x + 50, spawns[i].y);
        }
        else
        {
            childrenTransform.localPosition = spawns[i];
        }
    }
}
