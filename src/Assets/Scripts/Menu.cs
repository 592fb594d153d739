/*
 * Drives the main-menu buttons and the settings panel. Start and exit pass a game state to
 * GameManager. The data button opens a confirm panel that wipes saved progress. The settings
 * button builds a panel whose three scrollbars read and write music volume, sound volume and game
 * speed through Utils save codes. Start fills the version, code and year labels from GameManager.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public GameObject lblVersion;
    public GameObject lblCode;
    public GameObject lblYear;
    /// <summary>
    /// Parent canvas for every panel this class instantiates.
    /// </summary>
    public GameObject cnv;
    GameObject pnlSettings;
    Text txtMusic;
    Text txtSfx;
    Text lblGameSpeedValue;

    public void menuStart()
    {
        GameManager.sharedInstance.changeGameState(GameState.inMap);
    }
    public void menuEdit()
    {
    }
    public void menuShop()
    {
    }
    public void menuData()
    {
        confirmDeleteData();
    }

    void confirmDeleteData()
    {
        GameObject pnlControlsO = Resources.Load("prefabs/Shop/pnlConfirmMessage") as GameObject;
        // The panel is created at the canvas position and re-parented with its world position
        // kept, then its scale is forced back to 1 so it keeps its prefab size under the canvas.
        GameObject pnlConfirmDeleteData = Instantiate(pnlControlsO, cnv.transform.position, Quaternion.identity);
        pnlConfirmDeleteData.transform.SetParent(cnv.transform, true);
        pnlConfirmDeleteData.transform.localScale = new Vector3(1, 1, 1);
        pnlConfirmDeleteData.transform.Find("lblHeader").GetComponent<Text>().text = "Borrar datos?";
        // Yes clears PlayerPrefs, closes the panel and deletes the save file, then resets
        // GameManager's arrays and the chapter data so the running session drops the erased
        // progress too.
        pnlConfirmDeleteData.transform.Find("btnYes").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Erase Data");
            PlayerPrefs.DeleteAll();
            Destroy(pnlConfirmDeleteData.gameObject);
            Utils.deleteDataFile();
            GameManager.sharedInstance.resetArrays();
            Utils.resetChaptersData();
        });
        pnlConfirmDeleteData.transform.Find("btnNo").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmDeleteData.gameObject);
        });
    }
    public void menuSettings()
    {
        GameObject pnlControlsO = Resources.Load("prefabs/pnlSettings") as GameObject;
        pnlSettings = Instantiate(pnlControlsO, cnv.transform.position, Quaternion.identity);
        pnlSettings.transform.SetParent(cnv.transform, true);
        pnlSettings.transform.localScale = new Vector3(1, 1, 1);

        pnlSettings.GetComponent<Transform>().Find("btnExitSettings").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlSettings);
        });
        Scrollbar scrMusic = pnlSettings.GetComponent<Transform>().Find("scbMusic").GetComponent<Scrollbar>();
        txtMusic = pnlSettings.GetComponent<Transform>().Find("lblMusicValue").GetComponent<Text>();
        // Volumes are stored as integer strings from 0 to 100 while the scrollbar runs from 0 to
        // 1, so a stored "75" sets the bar to 0.75. A null result leaves the bar as instantiated,
        // and int.Parse throws if the stored text is not an integer.
        string volumeM = Utils.getSaveDataCode("config_music_volume");
        if (volumeM != null)
        {
            int dd = int.Parse(volumeM);
            scrMusic.SetValueWithoutNotify(dd / 100f);
            txtMusic.text = volumeM;
        }
        scrMusic.onValueChanged.AddListener((value) =>
        {
            // Dragging to 0.456 gives RoundToInt(45.6) = 46, which becomes both the label text and
            // the saved value.
            int finalV = Mathf.RoundToInt(value * 100);
            txtMusic.text = finalV.ToString();
            Utils.saveDataCode("config_music_volume", finalV.ToString());
        });


        Scrollbar scrSfx = pnlSettings.GetComponent<Transform>().Find("scbSfx").GetComponent<Scrollbar>();
        txtSfx = pnlSettings.GetComponent<Transform>().Find("lblSfxValue").GetComponent<Text>();
        string volumeS = Utils.getSaveDataCode("config_sfx_volume");
        if (volumeS != null)
        {
            int dd = int.Parse(volumeS);
            scrSfx.SetValueWithoutNotify(dd / 100f);
            txtSfx.text = volumeS;
        }
        scrSfx.onValueChanged.AddListener((value) =>
        {
            int finalV = Mathf.RoundToInt(value * 100);
            txtSfx.text = finalV.ToString();
            Utils.saveDataCode("config_sfx_volume", finalV.ToString());
        });

        Scrollbar scrGameSpeed = pnlSettings.GetComponent<Transform>().Find("scbGameSpeed").GetComponent<Scrollbar>();
        lblGameSpeedValue = pnlSettings.GetComponent<Transform>().Find("lblGameSpeedValue").GetComponent<Text>();
        // Speed is stored as "normal" or "fast"; any other stored text leaves the bar and label as
        // instantiated.
        string speedGame = Utils.getSaveDataCode("config_game_speed");
        if (speedGame != null)
        {
            if (speedGame.Equals("normal"))
            {
                scrGameSpeed.SetValueWithoutNotify(0);
                lblGameSpeedValue.text = "Normal";
            }
            else if (speedGame.Equals("fast"))
            {
                scrGameSpeed.SetValueWithoutNotify(1);
                lblGameSpeedValue.text = "Fast";
            }
        }
        scrGameSpeed.onValueChanged.AddListener((value) =>
        {
            // Only a value of exactly 0 counts as normal; any other position, such as 0.3, saves
            // "fast".
            if (value == 0)
            {
                lblGameSpeedValue.text = "Normal";
                Utils.saveDataCode("config_game_speed", "normal");
            }
            else
            {
                lblGameSpeedValue.text = "Fast";
                Utils.saveDataCode("config_game_speed", "fast");
            }
        });

        // Both return buttons are hidden when the panel is opened from this menu.
        pnlSettings.GetComponent<Transform>().Find("imgReturnMap").gameObject.SetActive(false);
        pnlSettings.GetComponent<Transform>().Find("imgReturnMenu").gameObject.SetActive(false);

    }

    public void menuExit()
    {
        GameManager.sharedInstance.changeGameState(GameState.exit);
    }

    // Start is called before the first frame update
    void Start()
    {
        lblVersion.GetComponent<Text>().text = GameManager.sharedInstance.version;
        lblCode.GetComponent<Text>().text = GameManager.sharedInstance.code;
        lblYear.GetComponent<Text>().text = GameManager.sharedInstance.year;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
