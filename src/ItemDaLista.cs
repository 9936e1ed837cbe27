using UnityEngine;

public class ItemDaLista : MonoBehaviour
{
    // Awake is called before the first frame update
    void Awake()
    {
        GameObject listaItens = GameObject.FindGameObjectWithTag("ListaItens");
        // Requires an object tagged "ListaItens" to exist when this awakes.
        transform.SetParent(listaItens.transform);
    }
}
