using UnityEngine;

public class MiniJuego3_borde_nivel_final : MonoBehaviour
{
    public GameObject pntFinal;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fires on leaving the trigger, not on entering it, and only for the exact tag "Player1".
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        //agregar un nuevo nivel
        if (other.gameObject.tag == "Player1")
        {
            // agregarNivel is a coroutine, so calling it without StartCoroutine would never run
            // its body.
            StartCoroutine(MiniJuego3_controlador.sharedInstance.agregarNivel());
        }
    }
}
