/*
 * Launches an enemy leftward once it is released. Touching a "limit" object, or leaving the start
 * border, calls mover, and touching "limit_npc" destroys it.
 */
using UnityEngine;

public class MiniJuego3_npc_enemy : MonoBehaviour
{
    public string tipo_enemigo = "";
    float potencia = 0.1f;
    bool curvas;
    bool subir = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("limit_npc"))
        {
            Destroy(this.gameObject);
        }else if (collision.gameObject.tag.Equals("limit"))
        {
            // The collider becomes a trigger, so the enemy stops colliding physically and only
            // reports trigger events.
            transform.GetComponent<Collider2D>().isTrigger = true;
            mover();
        }
    }

    public void mover()
    {
        // Constraints are cleared before the push. Types 1, 2 and 3 get forces of 730, 430 and 400
        // toward local left, type 3 also spins, and any other type is only unfrozen.
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        if (tipo_enemigo == "1")
        {
            potencia = 730f;
            curvas = true;
            transform.GetComponent<Rigidbody2D>().AddForce(-transform.right * potencia);
        }
        else if (tipo_enemigo == "2")
        {
            potencia = 430f;
            curvas = false;
            transform.GetComponent<Rigidbody2D>().AddForce(-transform.right * potencia);
        }
        else if (tipo_enemigo == "3")
        {
            potencia = 400f;
            curvas = false;
            GetComponent<Rigidbody2D>().AddTorque(90f);
            transform.GetComponent<Rigidbody2D>().AddForce(-transform.right * potencia);
        }
    }
}
