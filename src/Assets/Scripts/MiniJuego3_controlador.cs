/*
 * Runs a side-scrolling minigame in which a rail object holding level chunks moves left every
 * physics step while the player dodges on it. Start publishes the instance through sharedInstance
 * for the player, enemy and border scripts, freezes the player vertically and shows the tutorial.
 * The tutorial's button calls iniciar, which resets through reiniciar. Border triggers call
 * agregarNivel to append the next chunk or terminar to score the run, and the result panel's
 * buttons restart, return to the map or reopen the tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MiniJuego3_controlador : MonoBehaviour
{
    public GameObject canvas;
    public GameObject personaje;
    public List<GameObject> niveles;
    public GameObject rielNiveles;
    public static MiniJuego3_controlador sharedInstance;
    /// <summary>
    /// X offset of the next chunk from the rail; each added chunk advances it by 79.1.
    /// </summary>
    private float xPos = 79.1f;
    public List<GameObject> nivelesGenerados;
    /// <summary>
    /// Index into niveles of the last chunk added; reiniciar sets it back to 0.
    /// </summary>
    private int nivelActual = 0;
    private string rangoActual = "C";

    private int tiempo = 0;
    private int puntuacion = 0;
    public bool inGame = false;
    private float tiempoTranscurrido = 0f;
    private float velocidadMovimiento = 0.06f;

    /// <summary>
    /// Scroll step tiers that agregarNivel picks from as nivelActual grows; Start fills them.
    /// </summary>
    private List<float> listVelocidades = new List<float>();
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        sharedInstance = this;

        listVelocidades.Add(0.05f);
        listVelocidades.Add(0.07f);
        listVelocidades.Add(0.08f);
        listVelocidades.Add(0.1f);

        // Y is frozen so the player stays put until reiniciar unfreezes it at the start of a run.
        personaje.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        tutorial();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if (inGame)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this sums game time;
            // tiempo truncates it, so 2.9 s shows as 2.
            tiempoTranscurrido = tiempoTranscurrido + Time.deltaTime;
            tiempo = (int)(tiempoTranscurrido);
            canvas.transform.Find("lblTiempo").GetComponent<TextMeshProUGUI>().text = (tiempo).ToString();

            // The rail shifts by velocidadMovimiento per physics step, not per second, so scroll
            // speed scales with the fixed step rate.
            Vector3 finalPos = new Vector3(rielNiveles.transform.position.x - velocidadMovimiento, rielNiveles.transform.position.y, rielNiveles.transform.position.z);
            rielNiveles.transform.position = finalPos;
        }
    }

    public void actualizarVidas()
    {
        // Shows one label per remaining life; counts outside 0 to 3, such as -1, match no case and
        // leave the labels as they were.
        switch (personaje.GetComponent<MiniJuego3_personaje>().cantidadVidas)
        {
            case 0:
                canvas.transform.Find("lblVida1").gameObject.SetActive(false);
                canvas.transform.Find("lblVida2").gameObject.SetActive(false);
                canvas.transform.Find("lblVida3").gameObject.SetActive(false);
                break;
            case 1:
                canvas.transform.Find("lblVida1").gameObject.SetActive(true);
                canvas.transform.Find("lblVida2").gameObject.SetActive(false);
                canvas.transform.Find("lblVida3").gameObject.SetActive(false);
                break;
            case 2:
                canvas.transform.Find("lblVida1").gameObject.SetActive(true);
                canvas.transform.Find("lblVida2").gameObject.SetActive(true);
                canvas.transform.Find("lblVida3").gameObject.SetActive(false);
                break;
            case 3:
                canvas.transform.Find("lblVida1").gameObject.SetActive(true);
                canvas.transform.Find("lblVida2").gameObject.SetActive(true);
                canvas.transform.Find("lblVida3").gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Blocks agregarNivel for one second after it adds a chunk, so further trigger exits in that
    /// window add nothing.
    /// </summary>
    bool boolAgregarNivel = true;
    public IEnumerator agregarNivel()
    {
        //agregar un nuevo nivel
        if (boolAgregarNivel)
        {
            // Speed is picked from nivelActual before it is incremented: 0-3 keep the current step
            // (0.06 after reiniciar), 4-7 use 0.05, 8-9 use 0.07, 10-13 use 0.08, 14-19 use 0.1,
            // and 20 or more keep the last one set.
            if (nivelActual >= 4 && nivelActual < 8) {
                velocidadMovimiento = listVelocidades[0];
            }
            else if(nivelActual >= 8 && nivelActual < 10){
                velocidadMovimiento = listVelocidades[1];
            }else if (nivelActual >= 10 && nivelActual < 14)
            {
                velocidadMovimiento = listVelocidades[2];
            }
            else if (nivelActual >= 14 && nivelActual < 20)
            {
                velocidadMovimiento = listVelocidades[3];
            }
            // The label shows the count before the increment below, so after the first chunk is
            // added it reads 1.
            canvas.transform.Find("lblNivel").gameObject.GetComponent<TextMeshProUGUI>().text = (nivelActual + 1).ToString();
            xPos += 79.1f;
            boolAgregarNivel = false;

            nivelActual++;
            
            Debug.Log("posicion x");
            Debug.Log((xPos+rielNiveles.transform.position.x));

            // The chunk created is niveles[nivelActual] after the increment, so niveles[0] is
            // never created here and niveles must hold more entries than the highest level
            // reached. Adding the rail's x keeps the spacing relative to the moving rail: with the
            // rail at -50, the first new chunk lands at 158.2 - 50 = 108.2.
            GameObject nivel = Instantiate(niveles[nivelActual], new Vector3(xPos + rielNiveles.transform.position.x, 10.42f, 1f), Quaternion.identity);
            nivel.transform.SetParent(rielNiveles.transform, true);
            nivelesGenerados.Add(nivel);
            yield return new WaitForSeconds(1.0f);
            boolAgregarNivel = true;
        }
    }

    //mostrar tutorial antes de iniciar el juego
    public void tutorial()
    {
        canvas.transform.Find("pnlTutorial").gameObject.SetActive(true);
        canvas.transform.Find("pnlResultado").gameObject.SetActive(false);

        Button btnIniciar = canvas.transform.Find("pnlTutorial").transform.Find("btnIniciar").GetComponent<Button>();
        // Clearing listeners first keeps repeated tutorial calls from stacking several iniciar
        // handlers on the button.
        btnIniciar.onClick.RemoveAllListeners();
        btnIniciar.onClick.AddListener(() =>
        {
            iniciar();
        });
    }

    public void iniciar()
    {
        reiniciar();

        inGame = true;
    }

    public void terminar()
    {
        personaje.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        inGame = false;
        canvas.transform.Find("pnlResultado").gameObject.SetActive(true);

        string txtPuntios = "";

        // Score example: 120 bonus points, 45 seconds and 2 lives give 120 + 45 + 2 x 500 = 1165.
        txtPuntios += "Objetos Bonus : "+personaje.GetComponent<MiniJuego3_personaje>().puntos+" pts\n";
        txtPuntios += "Tiempo total : "+tiempo+" pts\n";

        int puntosRecogidos = personaje.GetComponent<MiniJuego3_personaje>().puntos;

        int puntosTiempo = tiempo;
        int puntosVidas = 0;
        int vidasRestantes = 0;
        // A negative life count adds no life points.
        if (personaje.GetComponent<MiniJuego3_personaje>().cantidadVidas >= 0)
        {
            vidasRestantes = personaje.GetComponent<MiniJuego3_personaje>().cantidadVidas;
            puntosVidas = (personaje.GetComponent<MiniJuego3_personaje>().cantidadVidas * 500);
        }
        txtPuntios += "Vidas : " + vidasRestantes+" x 500 = "+puntosVidas+" pts\n";

        int totalBonus = puntosRecogidos + puntosTiempo + puntosVidas;
        txtPuntios += "\nTotal bonus: " + totalBonus+" pts";

        // The total is passed to Utils.saveDataFile under SAVE_GAME_1_MONEY.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, totalBonus.ToString(), null, 0);

        canvas.transform.Find("pnlResultado").transform.Find("lblResultados").GetComponent<TextMeshProUGUI>().text = txtPuntios;
        
        Button btnReiniciar = canvas.transform.Find("pnlResultado").transform.Find("btnReiniciar").GetComponent<Button>();
        // Each terminar call replaces the button listeners, so one click runs one handler.
        btnReiniciar.onClick.RemoveAllListeners();
        btnReiniciar.onClick.AddListener(() =>
        {
            reiniciar();
        });
        
        Button btbntRegresar = canvas.transform.Find("pnlResultado").transform.Find("btnRegresar").GetComponent<Button>();
        btbntRegresar.onClick.RemoveAllListeners();
        btbntRegresar.onClick.AddListener(() =>
        {
            regresar();
        });

        Button btnControles = canvas.transform.Find("pnlResultado").transform.Find("btnControles").GetComponent<Button>();
        btnControles.onClick.RemoveAllListeners();
        btnControles.onClick.AddListener(() =>
        {
            tutorial();
        });
    }

    public void regresar()
    {
        GameManager.sharedInstance.changeGameState(GameState.inMap);
    }

    public void reiniciar()
    {
        Vector3 finalPos = new Vector3(0, rielNiveles.transform.position.y, rielNiveles.transform.position.z);
        rielNiveles.transform.position = finalPos;
        nivelActual = 0;
        xPos = 79.1f;
        tiempoTranscurrido = 0f;
        tiempo = 0;
        velocidadMovimiento = 0.06f;
        
        personaje.GetComponent<MiniJuego3_personaje>().reiniciarPersonaje();
        actualizarVidas();
        Vector3 posPlayer = new Vector3(4.8f, 10.27f, 0);
        personaje.transform.position = posPlayer;

        canvas.transform.Find("pnlResultado").gameObject.SetActive(false);
        canvas.transform.Find("pnlTutorial").gameObject.SetActive(false);
        inGame = true;
        // Only rotation stays frozen, so the player's Y is physics-driven during the run.
        personaje.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        foreach (GameObject elemento in nivelesGenerados)
        {
            // Chunks already destroyed elsewhere compare equal to null in Unity and are skipped.
            if(elemento != null)
            {
                Destroy(elemento);
            }
        }
        nivelesGenerados = new List<GameObject>();
        StartCoroutine(agregarNivel());
        StartCoroutine(agregarNivel());

    }
}
