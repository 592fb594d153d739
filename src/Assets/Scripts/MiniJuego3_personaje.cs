/*
 * Controls the minigame's player. While the controller reports inGame, A and D move the transform
 * sideways and W and S push the rigidbody up or down. A "death" collision ends the run at once.
 * Each "npc_enemy" hit costs one life, refreshes the controller's life labels and ends the run
 * when lives reach zero. reiniciarPersonaje restores lives, points and the animation flags for a
 * new run.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MiniJuego3_personaje : MonoBehaviour
{
    public int cantidadVidas = 3;
    public int puntos = 0;
    private float velocidadMovimiento = 0.1f;
    private float velocidadElevacion = 25f;
    private Animator personajeAnimator;
    // Start is called before the first frame update
    void Start()
    {
        personajeAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.A) && MiniJuego3_controlador.sharedInstance.inGame)
        {
            // Moves 0.1 units per rendered frame, so the speed follows frame rate; at the 60 fps
            // target that the controller sets, that is 6 units per second.
            Vector3 posPlayer = new Vector3(transform.position.x - velocidadMovimiento, transform.position.y, transform.position.z);
            transform.position = posPlayer;
        }

        if (Input.GetKey(KeyCode.D) && MiniJuego3_controlador.sharedInstance.inGame)
        {
            Vector3 posPlayer = new Vector3(transform.position.x + velocidadMovimiento, transform.position.y, transform.position.z);
            transform.position = posPlayer;
        }

        if (Input.GetKey(KeyCode.W) && MiniJuego3_controlador.sharedInstance.inGame)
        {
            // A force of 25 is added every frame the key is held, so lift builds up while W stays
            // down.
            transform.GetComponent<Rigidbody2D>().AddForce(transform.up * velocidadElevacion);
        }

        if (Input.GetKey(KeyCode.S) && MiniJuego3_controlador.sharedInstance.inGame)
        {
            transform.GetComponent<Rigidbody2D>().AddForce(-transform.up * velocidadElevacion);
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.tag);
        if (collision.gameObject.tag.Equals("death"))
        {
            cantidadVidas = 0;
            MiniJuego3_controlador.sharedInstance.actualizarVidas();
            personajeAnimator.SetBool("pierde", true);
            MiniJuego3_controlador.sharedInstance.terminar();
        }
        else if (collision.gameObject.tag.Equals("npc_enemy"))
        {
            cantidadVidas--;
            MiniJuego3_controlador.sharedInstance.actualizarVidas();
            personajeAnimator.SetBool("dano", true);
            if (cantidadVidas <= 0)
            {
                MiniJuego3_controlador.sharedInstance.terminar();
                personajeAnimator.SetBool("pierde", true);
            }
            // recuperarse clears the damage flag 0.5 seconds later.
            StartCoroutine(recuperarse());
        }
    }

    IEnumerator recuperarse()
    {
        float cd = 0.5f;
        yield return new WaitForSeconds(cd);
        personajeAnimator.SetBool("dano", false);
    }

    public void reiniciarPersonaje()
    {
        cantidadVidas = 3;
        puntos = 0;
        personajeAnimator.SetBool("pierde", false);
        personajeAnimator.SetBool("dano", false);
    }
}
