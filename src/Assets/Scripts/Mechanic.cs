/*
 * Sets up a minigame on its canvas at a 30 fps frame-rate target. For mechanic_001 it loads the
 * shot prefab and places four copies at random points inside the canvas, keeping a 50-unit margin
 * at the low edges and 100 at the high edges. For example, an 800×600 canvas gives x from 50 to
 * 700 and y from 50 to 500. The spawned shots are kept in list_proyectil. Update does nothing, and
 * any other mechanic type creates nothing.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Mechanic : MonoBehaviour
{

    public GameObject cnvMechanic;
    public GameObject icon;

    public GameObject lblUnits;
    public GameObject imgCharge;

    public GameObject lblAreaSelect;


    public mechanic_types tipo_mecanica;


    private float imgCharge_size = 1f;
    private float charge_puntuacion = 0.5f;

    private float vel_shoot = 2f;
    private float vel_gauge = 1f;

    private float creation_initial_x = 50f;
    private float creation_initial_y = 50f;


    private float creation_final_x;
    private float creation_final_y;

    private GameObject shoot;
    private GameObject shootPrefab;

    private int shoot_quantity;

    private List<GameObject> list_proyectil;





    // Start is called before the first frame update
    void Start()
    {

        // Sets the application-wide frame-rate target, which affects every scene, not just this
        // mechanic.
        Application.targetFrameRate = 30;


        if (tipo_mecanica == mechanic_types.mechanic_001)
        {
            shootPrefab = Resources.Load("Prefabs/Mechanic/mechanic_001_shoot") as GameObject;



            // The far bound is the canvas rect size minus 100, read once at Start. If the canvas
            // is resized later, the spawn bounds do not change.
            creation_final_x = cnvMechanic.GetComponent<RectTransform>().rect.width - 100;
            creation_final_y = cnvMechanic.GetComponent<RectTransform>().rect.height - 100;


            Debug.Log(creation_final_x);
            Debug.Log(creation_final_y);

            shoot_quantity = 4;

            list_proyectil = new List<GameObject>();

            for (int i = 0; i < shoot_quantity; i++)
            {

                float position_x = Random.Range(creation_initial_x, creation_final_x);
                float position_y = Random.Range(creation_initial_y, creation_final_y);

                Vector3 MultiplyPosition = new Vector3(position_x, position_y, 1f);
                GameObject MultiplyShoot = Instantiate(shootPrefab, MultiplyPosition, Quaternion.identity);
                // The true argument keeps the world position, so the random point stays put after
                // the shot is moved under the canvas.
                MultiplyShoot.transform.SetParent(cnvMechanic.transform, true);
                list_proyectil.Add(MultiplyShoot);




            }

           
        }
    }

    // Update is called once per frame
    void Update()
    {

        
        

    }

  



}
