/*
 * Scene-level controller that publishes itself through the static sharedInstance on Awake and caps
 * the frame rate at 30. changeGameState maps each GameState to a Unity scene load by name and
 * records the new state whichever branch ran. Card-attribute lookups turn the integer codes 1 to 6
 * into one of seven inspector-assigned CardAttribute assets, and any other code falls back to
 * attributeNormal. The current enemy code lives in PlayerPrefs, while story variables live in
 * three static dictionaries shared by every instance that outlive scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //singleton
    public static GameManager sharedInstance = null;
    /// <summary>
    /// Set at the end of changeGameState for every value, including the pause states that load no
    /// scene.
    /// </summary>
    public GameState gameState;

    public CardAttribute attributeNormal;
    public CardAttribute attributeFire;
    public CardAttribute attributeThunder;
    public CardAttribute attributeAqua;
    public CardAttribute attributeRock;
    public CardAttribute attributeSkull;
    public CardAttribute attributeStar;

    public string version = "Version 0.0.1";
    public string code = "Codigo K 2023";
    public string year = "2023 - ";

     /// <summary>
     /// Static, so values survive scene changes and are held in memory only; resetArrays is the
     /// only method here that clears them.
     /// </summary>
     static public Dictionary<string, int> array_numerico = new Dictionary<string, int>();
     static public Dictionary<string, float> array_decimal = new Dictionary<string, float>();
     static public Dictionary<string, string> array_cadena = new Dictionary<string, string>();

     void Awake()
     {
       
        // The most recently awakened instance replaces any earlier one in sharedInstance.
        sharedInstance = this;
        init();
    }


    public void init()
    {
        Application.targetFrameRate = 30;
    }

    /// <summary>
    /// SceneManager.LoadScene completes the load on the next frame, so the gameState assignment
    /// below still runs on this object. The pause states only log, and exit calls Application.Quit,
    /// which has no effect in the editor.
    /// </summary>
    public void changeGameState(GameState newGameState)
    {

        if(newGameState == GameState.menu)
        {
            SceneManager.LoadScene("Menu");            
        }else if(newGameState == GameState.inMap)
        {
            Debug.Log("MAP");
            SceneManager.LoadScene("Map");
        }else if(newGameState == GameState.inGameVn)
        {
            Debug.Log("IN MAIN VN");
            SceneManager.LoadScene("MainVn");
        }
        else if (newGameState == GameState.inCutscene)
        {
            Debug.Log("IN CUTSCENE");
            SceneManager.LoadScene("Cutscene");
        }
        else if (newGameState == GameState.pauseGameVn)
        {
            Debug.Log("PAUSE GAME VN");
        }
        else if (newGameState == GameState.inGameCard)
        {
            Debug.Log("IN GAME CARD");

            SceneManager.LoadScene("CardGame");
            
        }
        else if (newGameState == GameState.pauseGameCard)
        {
            Debug.Log("PAUSE GAME CARD");
        }
        else if(newGameState == GameState.exit)
        {
            Debug.Log("EXIT");
            Application.Quit();
        } else if (newGameState == GameState.inShop)
        {
            Debug.Log("SHOP");
            SceneManager.LoadScene("Shop");
        }
        else if (newGameState == GameState.inMiniGame3)
        {
            Debug.Log("MINI GAME 3");
            SceneManager.LoadScene("MiniJuego3");
        }
        gameState = newGameState;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Two lookups: the attack code picks a CardAttribute, then the target code picks one
    /// multiplier field on it. For example, getPorcAttribute(1, 3) selects attributeFire and
    /// returns its porcAqua. Codes outside 1 to 6, such as 0 or 7, fall to the normal asset or the
    /// porcNormal field. An unassigned inspector field throws NullReferenceException.
    /// </summary>
    public float getPorcAttribute(int attackAttribute,int objetiveAttribute)
    {
        // Every branch of the second switch, default included, overwrites this, so the initial 1
        // is never returned.
        float porcent = 1;
        CardAttribute attributeCard = attributeNormal;
        switch (attackAttribute)
        {
            case 1: attributeCard = attributeFire; break;
            case 2: attributeCard = attributeThunder; break;
            case 3: attributeCard = attributeAqua; break;
            case 4: attributeCard = attributeRock; break;
            case 5: attributeCard = attributeSkull; break;
            case 6: attributeCard = attributeStar; break;
            default: attributeCard = attributeNormal; break;
        }

        switch (objetiveAttribute)
        {
            case 1: porcent = attributeCard.porcFire; break;
            case 2: porcent = attributeCard.porcThunder; break;
            case 3: porcent = attributeCard.porcAqua; break;
            case 4: porcent = attributeCard.porcRock; break;
            case 5: porcent = attributeCard.porcSkull; break;
            case 6: porcent = attributeCard.porcStar; break;
            default: porcent = attributeCard.porcNormal; break;
        }
        return porcent;
    }

    /// <summary>
    /// Uses the same code-to-asset mapping as the first switch of getPorcAttribute, so both must
    /// change together when attributes are added.
    /// </summary>
    public CardAttribute getAttribute(int attribute)
    {

        CardAttribute attributeCard = attributeNormal;
        switch (attribute)
        {
            case 1: attributeCard = attributeFire; break;
            case 2: attributeCard = attributeThunder; break;
            case 3: attributeCard = attributeAqua; break;
            case 4: attributeCard = attributeRock; break;
            case 5: attributeCard = attributeSkull; break;
            case 6: attributeCard = attributeStar; break;
            default: attributeCard = attributeNormal; break;
        }
        return attributeCard;
    }

    public void setCurrentEnemy(string code)
    {
        PlayerPrefs.SetString("currentEnemy", code);
        // PlayerPrefs.Save writes to disk immediately instead of waiting for the application to
        // exit.
        PlayerPrefs.Save();
    }

    public string getCurrentEnemy()
    {
        // An absent key yields the empty string, the same result as a stored empty code.
        string currentEnemy = "";
        if (PlayerPrefs.HasKey("currentEnemy"))
        {
            currentEnemy = PlayerPrefs.GetString("currentEnemy");        
        }
        return currentEnemy;
    }

    /*Manejo de variables de historia */

    public void resetArrays()
    {
        GameManager.array_numerico.Clear();
        GameManager.array_decimal.Clear();
        GameManager.array_cadena.Clear();
    }

    /// <summary>
    /// A missing code reads as 0, which is indistinguishable from a stored 0.
    /// </summary>
    public static int getVariableNumerica(string code)
    {
        if (GameManager.array_numerico.ContainsKey(code))
        {
            return GameManager.array_numerico[code];
        }
        return 0;

    }

    public static void setVariableNumerica(string code , int number)
    {
        // The indexer inserts or overwrites, so setting an existing code never throws, unlike
        // Dictionary.Add.
        GameManager.array_numerico[code] = number;
    }

    public static float getVariableDecimal(string code)
    {
        if (GameManager.array_decimal.ContainsKey(code))
        {
            return GameManager.array_decimal[code];
        }
        return 0;

    }

    public static void setVariableDecimal(string code, float number)
    {
        GameManager.array_decimal[code] = number;
    }

    public static string getVariableCadena(string code)
    {
        if (GameManager.array_cadena.ContainsKey(code))
        {
            return GameManager.array_cadena[code];
        }
        // A missing code reads as the empty string.
        return "";

    }

    public static void setVariableCadena(string code, string cadena)
    {
        GameManager.array_cadena[code] = cadena;
    }
}
