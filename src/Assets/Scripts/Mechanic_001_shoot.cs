/*
 * Runs one clickable shot in a three-state loop. While waiting, a left click whose 2D raycast hits
 * this object switches it to aiming. While aiming, the object turns to face the mouse, and the
 * next click fixes the target and starts the shot. While shooting, it moves toward that point at
 * velocity units per second, and a single coroutine destroys it six seconds after the shot begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mechanic_001_shoot : MonoBehaviour
{




    public GameObject canvas;


    private float distance = 500.0f;
    private float velocity = 200;
	private float dampTime = 0.3f;
	Vector3 _direction;
    Quaternion _lookRotation;


    /// <summary>
    /// Holds the mouse position saved on the firing click. It is given in screen pixels and used
    /// directly as the destination of the move.
    /// </summary>
    private Vector3 positionDestShoot = Vector3.zero;

    private Mechanic_001_shoot_state current_state;

    /// <summary>
    /// Makes sure destroyShooted starts only once, even though the shoot branch runs every frame.
    /// </summary>
    bool shooted;

    
    




    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        
        if(current_state == Mechanic_001_shoot_state.wait)
        {
            if (Input.GetMouseButtonDown(0))
            {

                Vector3 convert_mouse_position_to_canvas = transform.parent.GetComponent<Canvas>().WorldToCanvasPosition(Input.mousePosition);


                Ray clickPoint = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Casts a 2D ray along the camera ray from the click, so only objects with a 2D
                // collider can be picked.
                RaycastHit2D hitClick = Physics2D.Raycast(clickPoint.origin, clickPoint.direction, Mathf.Infinity);
                

                
                if (hitClick)
                {

                    Debug.Log(hitClick.collider.gameObject.name);

                    if(hitClick.collider.gameObject == this.gameObject)
                    {
                        current_state = Mechanic_001_shoot_state.aim;
                    }

                }
            }
        }
        else if(current_state == Mechanic_001_shoot_state.aim)
        {
            Vector3 positionMouse = Input.mousePosition;


            // Points the object's up axis from its position toward the mouse each frame, so it
            // aims at the cursor.
            transform.up = positionMouse - transform.position;
            
            if (Input.GetMouseButtonDown(0))
            {
                //Se dispara

                //Calculamos dirección
                positionDestShoot = Input.mousePosition;
                current_state = Mechanic_001_shoot_state.shoot;

               
            }
        }
        else if(current_state == Mechanic_001_shoot_state.shoot)
        {

            

            // MoveTowards never goes past the target. At velocity 200, a 30 fps frame moves about
            // 6.7 units. On arrival the object stays in place until the coroutine destroys it.
            transform.position = Vector2.MoveTowards(transform.position, positionDestShoot, velocity * Time.deltaTime);

            transform.up = positionDestShoot - transform.position;

            if(shooted == false)
            {
                shooted = true;
                StartCoroutine(destroyShooted());
            }
         
        }

       



    }


    /// <summary>
    /// Waits six seconds of scaled time, then destroys this shot whether or not it has reached its
    /// target.
    /// </summary>
    IEnumerator destroyShooted()
    {
        yield return new WaitForSeconds(6f);

        Debug.Log("Desaparece 001 shoot");
        Destroy(gameObject);
    }

    void aim()
    {
        

    }


    void shoot()
    {

    }

    void OnMouseDown()
    {

        Debug.Log("dELTAS");
        
    }

}
