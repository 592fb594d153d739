using UnityEngine;

public class MiniJuego3_borde_nivel_final_final : MonoBehaviour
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
    /// Fires when "Player1" leaves this last border, ending the run; other tags are ignored.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        //finalizar juego y guardar puntos
        if (other.gameObject.tag == "Player1")
        {
            MiniJuego3_controlador.sharedInstance.terminar();
        }
    }
}
