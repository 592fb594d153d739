using UnityEngine;

public class Minijuego3_borde_inicial : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// An enemy leaving the start zone gets a solid collider again and is launched by mover.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("salio de inicial "+collision.tag);
        if (collision.tag == "npc_enemy")
        {
            //iniciar a andar recto la plataforma
            collision.transform.GetComponent<Collider2D>().isTrigger = false;
            collision.transform.GetComponent<MiniJuego3_npc_enemy>().mover();
        }
    }
}
