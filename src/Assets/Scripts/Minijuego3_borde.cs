using UnityEngine;

public class Minijuego3_borde : MonoBehaviour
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
    /// Enemies leaving this border are destroyed; other tags are only logged.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("salio "+collision.tag);
        if (collision.tag == "npc_enemy")
        {
            Destroy(collision.gameObject);
        }
    }
}
