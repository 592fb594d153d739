/*
 * Runs one chapter of a visual novel on a Unity canvas. Awake reads the saved chapter code, loads
 * that chapter's characters, scenes and music, and builds a small item catalogue and the card
 * list; Start then resumes at the saved scene and dialog indices. Each click on the message box
 * calls nextDialog, which moves indexDialog through the current scene's dialogs; when a scene runs
 * out, changeScene moves indexScene on, and the chapter ends either at a null scene entry or, past
 * the list's end, in a free area of random characters who can be fought. showDialog branches on
 * whether the speaker is known and on dialogType: text with <<variable>> substitution, multiple
 * choice, card battle, reward, or text input. The question panels set inQuestion, which blocks
 * advancing until an answer destroys the panel. The three portrait slots spriteP1–3 are paired
 * with character1–3, and every method that places or clears characters reads and writes those
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// Scene controller for the visual-novel screen. sharedInstance exposes the most recently awakened
/// instance to other scripts.
/// </summary>
public class MainVn : MonoBehaviour
{
    /// <summary>
    /// Canvas that parents the confirmation and character-detail panels; its position is also where
    /// those panels and the reward panel are spawned.
    /// </summary>
    public GameObject cnvVn;

    /// <summary>
    /// Label showing the current location or zone name.
    /// </summary>
    public GameObject txtZone;
    /// <summary>
    /// Face image of the current speaker; hidden for narration or when no matching face exists.
    /// </summary>
    public GameObject imgFace;
    /// <summary>
    /// Speaker name and message text of the dialogue box; several methods overwrite both.
    /// </summary>
    public GameObject txtCharacter;
    public GameObject txtMessage;
    /// <summary>
    /// Background image; it is hidden while spriteImage shows a full image in its place.
    /// </summary>
    public GameObject spriteBg;
    public GameObject spriteImage;
    /// <summary>
    /// Portrait slots 1–3; each one mirrors the character held in character1, character2 or
    /// character3.
    /// </summary>
    public GameObject spriteP1;
    public GameObject spriteP2;
    public GameObject spriteP3;
    /// <summary>
    /// Clickable message box; its click listener is the main input that advances the dialogue.
    /// </summary>
    public GameObject imgMessage;

    /// <summary>
    /// Pair of buttons that show or hide the message box; exactly one of them is active at a time.
    /// </summary>
    public GameObject btnShow;
    public GameObject btnHide;

    /// <summary>
    /// Parent for the question panels and the reward panel.
    /// </summary>
    public GameObject pointCreation;


    private Location location;
    /// <summary>
    /// When false, addCharacterToScene places nobody; showCharacters sets it.
    /// </summary>
    private bool boolMostrarCharacters = true;

    /// <summary>
    /// Occupants of portrait slots 1–3. Null means the slot is free for addCharacterToScene.
    /// </summary>
    private Character character1;
    private Character character2;
    private Character character3;
    private Chapter chapter;
    /// <summary>
    /// Scenes of the chapter in play order. A null entry is read by changeScene as the end of the
    /// chapter.
    /// </summary>
    private List<Scene> listScenes;
    /// <summary>
    /// Dialogs of the current scene. An alternative's follow-up dialogs can be spliced into this
    /// list.
    /// </summary>
    private List<Dialog> listDialogs;
    /// <summary>
    /// True while a question or input panel is open; nextDialog ignores clicks until it is cleared.
    /// </summary>
    private bool inQuestion;
    private List<string> listAlternatives;
    private List<string> listAnswers;
    private List<DialogAltHandler> listAlternativesActions;
    /// <summary>
    /// The currently open question panel, destroyed when an answer is given.
    /// </summary>
    private GameObject pnlQuestion;
    /// <summary>
    /// Characters from the chapter data; getCharacterEntity looks speakers up here by code.
    /// </summary>
    private List<Character> listCharacters;

    /// <summary>
    /// Items that showGetItem can grant by code.
    /// </summary>
    private List<Item> listItems;

    /// <summary>
    /// Starts at -1 so the increment in startChapter makes a fresh chapter begin at scene 0.
    /// </summary>
    private int indexScene = -1;
    /// <summary>
    /// Starts at -1 so the first nextDialog call shows dialog 0.
    /// </summary>
    private int indexDialog = -1;

    /// <summary>
    /// Card catalogue searched by showGetItem.
    /// </summary>
    public ListCards listAllCards;

    public static MainVn sharedInstance;
    /// <summary>
    /// Set when the free area opens. It blocks nextDialog and makes the portrait attack buttons
    /// visible.
    /// </summary>
    private bool inFreeArea;
    /// <summary>
    /// False until the first scene has been shown, so the confirmation panel appears only on later
    /// scene changes.
    /// </summary>
    private bool firstScene = false;

    /// <summary>
    /// Panel that introduces a character on first appearance, animated by the PlayableDirector
    /// below.
    /// </summary>
    public GameObject pnlPresentation;
    public PlayableDirector pnlPresentationPlayable;

    /// <summary>
    /// Sends the game to the map through returnToMap.
    /// </summary>
    private void ds()
    {
        returnToMap();
    }

    /// <summary>
    /// Wires the buttons, restores the saved chapter, and prepares the item and card catalogues
    /// before Start runs.
    /// </summary>
    void Awake()
    {
        // Set first so other scripts can reach this instance during their own startup.
        sharedInstance = this;
        Debug.Log("MONEY " + Player.sharedInstance.money);
        // Clicking the message box is what advances the dialogue. changeScene later replaces this
        // listener with a return-to-map handler.
        imgMessage.GetComponent<Button>().onClick.AddListener(() => { nextDialog(); });
        btnShow.GetComponent<Button>().onClick.AddListener(() => { showImgMessage(); });
        btnHide.GetComponent<Button>().onClick.AddListener(() => { hideImgMessage(); });


        // Starts empty so listScenes.Count can be read even when no saved chapter is loaded.
        listScenes = new List<Scene>();
        // Nothing is restored unless a current chapter code has been saved.
        if (Utils.getSaveDataCode("currentChapter") != null)
        {
            // A missing saved code becomes an empty string, which matches no chapter code.
            string currentChapterCode = Utils.getSaveDataCode("currentChapter") != null ? Utils.getSaveDataCode("currentChapter") : "";
            string currentSceneCode = Utils.getSaveDataCode("currentScene") != null ? Utils.getSaveDataCode("currentScene") : "";

            // The chapter is chosen by matching its code against the chapter list asset in
            // Resources.
            ListChapters listChapters = Resources.Load("ScriptableObject/Chapter/Lc_list_chapters") as ListChapters;

            if (listChapters != null && listChapters.listChapters.Find((x) => x.code == currentChapterCode) != null)
            {
                Chapter newChapter = listChapters.listChapters.Find((x) => x.code == currentChapterCode);
                chapter = newChapter;
            }
            // The chapter's data asset is looked up by its code plus the suffix "Data"; for
            // example, code "c1" looks up "c1Data".
            ChapterData chapterData = Utils.getChapter(currentChapterCode + "Data");

            if (chapterData != null)
            {
                if (chapterData.getListCharacters() != null)
                {
                    // Characters load their saved state here, before any dialog can reference
                    // them.
                    listCharacters = chapterData.getListCharacters();
                    loadCharacters(listCharacters);
                }
                if (chapterData.getScenes() != null)
                {
                    listScenes = chapterData.getScenes();
                }
                if (chapterData.getSong() != null)
                {
                    // Music volume is stored as an integer percentage and defaults to 0.25. The
                    // cast comes before the division, so "80" gives 0.8 rather than integer 0; a
                    // non-numeric value makes int.Parse throw.
                    string volumeString = Utils.getSaveDataCode("config_music_volume");
                    float volume = 0.25f;
                    if (volumeString != null)
                    {
                        volume = (float)int.Parse(volumeString) / 100;
                    }
                    // Requires an AudioSource on the same GameObject.
                    AudioSource audioSourceSettings = GetComponent<AudioSource>();
                    audioSourceSettings.volume = volume;
                    AudioClip music = chapterData.getSong();
                    audioSourceSettings.clip = music;
                    audioSourceSettings.Play();
                }
            }
        }


        // The chapter's location and background stay on screen until showScene replaces them.
        if (chapter != null)
        {
            txtZone.GetComponent<Text>().text = chapter.location;
            spriteBg.GetComponent<Image>().sprite = chapter.background;
        }



        // Built-in item catalogue; showGetItem matches dialog codes against these item codes.
        listItems = new List<Item>();
        // New item
        Sprite sprite1 = Resources.Load("sprites/icon_star", typeof(Sprite)) as Sprite;
        Item item1 = new Item("i0001", "Roca 1", "Roca numero 1", ItemType.IMPORTANT, 10.5f, sprite1);

        // New item
        Sprite sprite2 = Resources.Load("sprites/icon_e", typeof(Sprite)) as Sprite;
        Item item2 = new Item("i0002", "Elemento", "Elemento E", ItemType.MISSION, 23.5f, sprite2);

        listItems.Add(item1);
        listItems.Add(item2);

        // Loaded so reward dialogs can also grant cards by code.
        listAllCards = Resources.Load("ScriptableObject/card/lc_listGameCards") as ListCards;
    }

    /// <summary>
    /// Switches the GameManager state to the map.
    /// </summary>
    public void showMap()
    {
        GameManager.sharedInstance.changeGameState(GameState.inMap);
    }

    public void showVN()
    {
    }
    /// <summary>
    /// Only stores the location. The overload taking a sprite is the one that updates the screen.
    /// </summary>
    private void changeLocation(Location newLocation)
    {
        location = newLocation;
    }

    /// <summary>
    /// Start runs after Awake, so the chapter and its scenes are already loaded when the chapter
    /// begins.
    /// </summary>
    void Start()
    {
        startChapter();
    }

    #region CONFIG_GAME

    /// <summary>
    /// Moves indexScene from -1 to 0, then overrides both indices with saved progress when any
    /// exists. A saved value of 0 counts as "nothing saved", so a fresh chapter keeps scene 0 and
    /// dialog -1.
    /// </summary>
    private void startChapter()
    {
        indexScene++;
        cleanImgMessage();
        if (chapter != null)
        {
            SaveGameEntity.ChapterData chapterDataSave = Utils.loadDataFile_5_completion(chapter.code);
            if (chapterDataSave.indexScene != 0)
            {
                indexScene = chapterDataSave.indexScene;
            }
            if (chapterDataSave.indexDialog != 0)
            {
                // If the saved indexDialog is the battle dialog's index, as stored by showDialog
                // before a battle, then battle_status "0" steps back two. For example, saved 5
                // becomes 3, so the next click shows dialog 4 and then the battle dialog 5 again;
                // other statuses resume at 6.
                if (PlayerPrefs.HasKey("battle_status"))
                {
                    indexDialog = chapterDataSave.indexDialog;

                    if (PlayerPrefs.GetString("battle_status") == "0")
                    {
                        indexDialog -= 2;


                    }
                }
                else
                {
                    indexDialog = chapterDataSave.indexDialog;
                  
                }
                
                // The battle result is applied before both keys are cleared, so it is consumed
                // only once per resume.
                loadBattleResult();
                Utils.saveDataCode("battle_status", "");
                Utils.saveDataCode("result_battle", "");
            }
        }
        // Shows the resumed scene. The dialog index is kept, so the next click continues from
        // there.
        changeScene(indexScene);
    }

    /// <summary>
    /// Reads the numeric battle result, passes it to the chapter's completion rate, and saves
    /// progress. An empty or missing result is skipped; a non-numeric one makes int.Parse throw.
    /// </summary>
    private void loadBattleResult()
    {
        if (PlayerPrefs.HasKey("result_battle"))
        {
            string result_battle = PlayerPrefs.GetString("result_battle");
            if (result_battle != null && result_battle != "")
            {
                int result = int.Parse(PlayerPrefs.GetString("result_battle"));
                chapter.getCompletionRate(result);
                chapter.saveChapterData(indexScene, indexDialog);
            }
        }
    }

    /// <summary>
    /// Has three outcomes: show the scene at index, end the chapter on a null entry, or open the
    /// free area when index is past the list's end. Progress is saved in each case.
    /// </summary>
    private void changeScene(int index)
    {

        // For example, with 3 scenes, index 3 takes the free-area branch.
        if (listScenes.Count > index)
        {
            if (listScenes[index] != null)
            {
                // Every scene after the first opens a confirmation panel. The new scene is shown
                // at once behind it, and choosing No sends the game to the map.
                if (firstScene)
                {
                    confirmChangeScene();
                }
                firstScene = true;
                indexScene = index;
                Debug.Log("#" + index + ". Escena nueva - " + listScenes[index].title);
                // Progress is saved at the start of each scene, so a resume returns here.
                chapter.saveChapterData(indexScene, indexDialog);
                cleanImgMessage();
                showScene(listScenes[index]);
            }
            else
            {
                // A null scene entry ends the chapter with a closing message.
                chapter.saveChapterData(indexScene, indexDialog);
                setImageMessage("Termino de " + chapter.title);
                Debug.Log("Ya no hay mas escenas");
                Button btnTogoMap = imgMessage.GetComponent<Button>();
                // The nextDialog listener is removed, so every later click on the message box only
                // returns to the map.
                btnTogoMap.onClick.RemoveAllListeners();
                btnTogoMap.onClick.AddListener(() => { returnToMap(); });
            }
        }
        else
        {
            // Running past the last scene saves progress and switches to the free area.
            chapter.saveChapterData(indexScene, indexDialog);
            showFreeArea();
            setImageMessage2("FREE AREA", "Regresar-->");

            Button btnTogoMap = imgMessage.GetComponent<Button>();
            btnTogoMap.onClick.RemoveAllListeners();
            btnTogoMap.onClick.AddListener(() => { returnToMap(); });
        }
    }

    /// <summary>
    /// Clears the three slots, sets inFreeArea, and shows up to countEnemys characters, capped at
    /// three, drawn at random from the chapter's character codes.
    /// </summary>
    private void showFreeArea()
    {
        spriteP1.SetActive(false);
        character1 = null;
        spriteP2.SetActive(false);
        character2 = null;
        spriteP3.SetActive(false);
        character3 = null;

        inFreeArea = true;
        if (chapter.listCharacters != null)
        {
            int listCharactersSize = chapter.listCharacters.Count;
            int countEnemys = chapter.countEnemys;
            Debug.Log("RANDOM FREE");
            Debug.Log(listCharactersSize);

            Debug.Log(countEnemys);
            string codeNew = "";
            string codeNew2 = "";
            if (countEnemys >= 1)
            {
                // The integer Random.Range excludes its upper bound, so a list of 4 codes gives an
                // index from 0 to 3.
                int indexRandom1 = Random.Range(0, listCharactersSize);
                Character newCharacter = getCharacterEntity(chapter.listCharacters[indexRandom1]);
                if (newCharacter != null)
                {
                    // showCharacter fills the slot visually but does not assign character1–3 here,
                    // so those fields stay null in the free area.
                    showCharacter(newCharacter, 1);
                    codeNew = newCharacter.code;
                }
            }
            if (countEnemys >= 2)
            {
                int indexRandom2 = Random.Range(0, listCharactersSize);
                Character newCharacter = getCharacterEntity(chapter.listCharacters[indexRandom2]);
                // A duplicate draw is skipped, not redrawn, so fewer characters than countEnemys
                // can appear; if both draws pick the same code, slot 2 stays hidden.
                if (newCharacter != null && !newCharacter.code.Equals(codeNew))
                {
                    showCharacter(newCharacter, 2);
                    codeNew2 = newCharacter.code;
                }
            }
            if (countEnemys >= 3)
            {
                int indexRandom3 = Random.Range(0, listCharactersSize);
                Character newCharacter = getCharacterEntity(chapter.listCharacters[indexRandom3]);
                if (newCharacter != null && !newCharacter.code.Equals(codeNew) && !newCharacter.code.Equals(codeNew2))
                {
                    showCharacter(newCharacter, 3);
                    string codeNew3 = newCharacter.code;
                }
            }
        }
        else
        {
            Debug.Log("RANDOM FREE - NO ENEMIES");
        }
    }

    /// <summary>
    /// Clears the portraits, shows the scene's location, and swaps in its dialogs. indexDialog is
    /// left alone: nextDialog resets it before a normal scene change, and a resume keeps the saved
    /// value.
    /// </summary>
    private void showScene(Scene scene)
    {
        removeAllCharacters();
        txtZone.GetComponent<Text>().text = scene.location.locationName;
        spriteBg.GetComponent<Image>().sprite = scene.location.spriteBackground;
        listDialogs = scene.dialogs;
    }
    /// <summary>
    /// Advances one dialog per click unless a question is open or the free area is active. When the
    /// scene is finished, it moves to the next scene and resets indexDialog to -1.
    /// </summary>
    private void nextDialog()
    {
        if (!inQuestion && !inFreeArea)
        {
            // For example, with 3 dialogs and indexDialog at 2, the step gives 3, which is not
            // below Count, so the scene ends.
            indexDialog += 1;
            if (listDialogs != null)
            {
                if (listDialogs.Count > indexDialog)
                {
                    showDialog(indexDialog);
                }
                else
                {
                    Debug.Log("Termino de escena");
                    indexScene += 1;
                    indexDialog = -1;
                    changeScene(indexScene);
                }
            }
            // Reached when no dialogs are loaded, or when changeScene above has just switched to
            // the free area.
            if (inFreeArea || listDialogs == null)
            {
                GameManager.sharedInstance.changeGameState(GameState.inMap);
            }
        }
    }

    /// <summary>
    /// Switches the GameManager state to the map.
    /// </summary>
    private void returnToMap()
    {
        GameManager.sharedInstance.changeGameState(GameState.inMap);
    }

    /// <summary>
    /// Shows one dialog. If its character code is unknown, the dialog is narration with no
    /// portrait; otherwise the speaker is placed on stage first. Both paths then branch on
    /// dialogType: 0 text, 1 choice, 2 battle, 3 reward, 4 input.
    /// </summary>
    private void showDialog(int index)
    {
        Debug.Log("INDEX DIALOG " + index);
        if (index >= 0 && listDialogs[index] != null && index < listDialogs.Count)
        {
            Debug.Log("INDEX kisakp " + index);
            Dialog dialog = listDialogs[index];
            // An unknown or missing code returns null and selects the narration branch.
            Character character = getCharacterEntity(dialog.codeCharacter);
            Debug.Log("INDEX kisako 2 " + index);

            if (character == null)
            {
                // Narration never shows a face.
                imgFace.SetActive(false);

                if (dialog.dialogType == 0)
                {
                    string message = dialog.text;
                    Debug.Log("arreglo de persistent " + (dialog.text.Contains("<<") && dialog.text.Contains(">>")));
                    // Replaces <<name>> placeholders with values from GameManager. The text is
                    // split on spaces, so a placeholder must not contain spaces. The prefix
                    // numero_, decimal_ or cadena_ picks the getter, and any other name is
                    // replaced by an empty string.
                    if (dialog.text.Contains("<<") && dialog.text.Contains(">>"))
                    {
                        Dictionary<string, string> arregloOfPersistent = new Dictionary<string, string>();

                        // IndexOf returns -1 when a marker is missing, so this comparison also
                        // requires ">>" to appear after the first "<<".
                        if (message.IndexOf(">>") > message.IndexOf("<<"))
                        {
                            string[] persistents = message.Split(" ");
                            foreach (string persistent in persistents)
                            {
                                if (persistent.IndexOf(">>") > persistent.IndexOf("<<"))
                                {
                                    Debug.Log(persistent);
                                    // Takes the text between the markers. For the word
                                    // "a<<numero_x>>b", "<<" is at 1 and ">>" at 11, so the start
                                    // is 3 and the length is 11-1-2=8, giving "numero_x".
                                    string newVarPersistent = persistent.Substring(persistent.IndexOf("<<") + 2, persistent.IndexOf(">>") - persistent.IndexOf("<<") - 2);
                                    string varPersistentValue = "";

                                    if (newVarPersistent.Contains("numero_"))
                                    {
                                        int variableNumerica = GameManager.getVariableNumerica(newVarPersistent);
                                        varPersistentValue = $"{variableNumerica}";
                                    }
                                    else if (newVarPersistent.Contains("decimal_"))
                                    {
                                        float variableDecimal = GameManager.getVariableDecimal(newVarPersistent);

                                        varPersistentValue = $"{variableDecimal}";
                                    }
                                    else if (newVarPersistent.Contains("cadena_"))
                                    {
                                        string variableCadena = $"{GameManager.getVariableCadena(newVarPersistent)}";
                                        varPersistentValue = variableCadena;
                                    }


                                    // The dictionary keeps each name once, and Replace below
                                    // substitutes every occurrence of it.
                                    arregloOfPersistent[newVarPersistent] = varPersistentValue;
                                }
                            }
                        }

                        if (arregloOfPersistent.Count > 0)
                        {
                            foreach (string keypersistent in arregloOfPersistent.Keys)
                            {
                                string valorOfPersistent = arregloOfPersistent[keypersistent];
                                message = message.Replace($"<<{keypersistent}>>", valorOfPersistent);
                            }
                        }
                    }
                    setImageMessage(message);
                    // Dialog actions run in this order: the delegate, hide, show, image, then
                    // background. If both hide and show are set, the characters end up shown.
                    if (dialog.dialogAction != null)
                    {
                        if (dialog.dialogAction.myDelegateFunction != null)
                        {
                            dialog.dialogAction.myDelegateFunction();
                        }
                        if (dialog.dialogAction.boolHideCharacters)
                        {
                            showCharacters(false);
                        }
                        if (dialog.dialogAction.boolShowCharacters)
                        {
                            showCharacters(true);
                        }
                        if (dialog.dialogAction.boolChangeSpriteImage)
                        {
                            showImageSprite(dialog.dialogAction.changeSpriteImage);
                        }
                        if (dialog.dialogAction.boolChangeSpriteBg)
                        {
                            changeLocation(dialog.dialogAction.changeSpriteBg, dialog.dialogAction.nameZone);
                        }
                    }
                }
                else if (dialog.dialogType == 1)
                {
                    // Choice question with no speaker name.
                    setImgQuestion("", dialog);
                }
                else if (dialog.dialogType == 2)
                {
                    // Before the battle state, the characters, the scene's location and the
                    // chapter indices are saved; startChapter reads these indices on return.
                    // Unlike the speaker branch, this path sets neither the current enemy nor the
                    // current scene code.
                    saveCharacters(listCharacters);
                    if (listScenes[indexScene] != null)
                    {
                        saveLocation(listScenes[indexScene].location.code);
                    }
                    chapter.saveChapterData(indexScene, indexDialog);
                    GameManager.sharedInstance.changeGameState(GameState.inGameCard);
                }
                else if (dialog.dialogType == 3)
                {
                    // The dialog text is used as the item or card code to grant.
                    showGetItem(dialog.text);
                    if (dialog.dialogAction != null && dialog.dialogAction.myDelegateFunction != null)
                    {
                        dialog.dialogAction.myDelegateFunction();
                    }
                }
                else if (dialog.dialogType == 4)
                {
                    // Free-text input with no speaker name.
                    setImgQuestionInput("", dialog);
                }
            }
            else
            {
                // On a character's first appearance, the presentation panel is shown and the flag
                // is cleared and saved, so it does not play again.
                if (character.newCharacter)
                {
                    showPresentation(character);
                    character.setNewCharacter(false);
                    character.newCharacter = false;
                    character.saveCharacterData();
                }

                // The speaker is placed in a portrait slot before the text is shown.
                addCharacterToScene(character);
                if (dialog.dialogType == 0)
                {
                    string message = dialog.text;
                    Debug.Log("arreglo de persistent " + (dialog.text.Contains("<<") && dialog.text.Contains(">>")));
                    if (dialog.text.Contains("<<") && dialog.text.Contains(">>"))
                    {
                        Dictionary<string, string> arregloOfPersistent = new Dictionary<string, string>();

                        if (message.IndexOf(">>") > message.IndexOf("<<"))
                        {
                            string[] persistents = message.Split(" ");
                            foreach (string persistent in persistents)
                            {
                                if (persistent.IndexOf(">>") > persistent.IndexOf("<<"))
                                {
                                    Debug.Log(persistent);
                                    string newVarPersistent = persistent.Substring(persistent.IndexOf("<<") + 2, persistent.IndexOf(">>") - persistent.IndexOf("<<") - 2);
                                    string varPersistentValue = "";

                                    if (newVarPersistent.Contains("numero_"))
                                    {
                                        int variableNumerica = GameManager.getVariableNumerica(newVarPersistent);
                                        varPersistentValue = $"{variableNumerica}";
                                    }
                                    else if (newVarPersistent.Contains("decimal_"))
                                    {
                                        float variableDecimal = GameManager.getVariableDecimal(newVarPersistent);

                                        varPersistentValue = $"{variableDecimal}";
                                    }
                                    else if (newVarPersistent.Contains("cadena_"))
                                    {
                                        string variableCadena = $"{GameManager.getVariableCadena(newVarPersistent)}";
                                        varPersistentValue = variableCadena;
                                    }


                                    arregloOfPersistent[newVarPersistent] = varPersistentValue;
                                }
                            }
                        }

                        if (arregloOfPersistent.Count > 0)
                        {
                            foreach (string keypersistent in arregloOfPersistent.Keys)
                            {
                                string valorOfPersistent = arregloOfPersistent[keypersistent];
                                message = message.Replace($"<<{keypersistent}>>", valorOfPersistent);
                            }
                        }

                    }

                    txtCharacter.GetComponent<Text>().text = character.name;
                    txtMessage.GetComponent<Text>().text = message;

                    // Face choice: an explicit codeFace shows that face or hides the image if it
                    // is missing; with no code, the "normal" face is used when present.
                    if (dialog.codeFace != null)
                    {
                        if (character.listFaces.ContainsKey(dialog.codeFace))
                        {
                            imgFace.SetActive(true);
                            imgFace.GetComponent<Image>().sprite = character.listFaces[dialog.codeFace];
                        }
                        else
                        {
                            imgFace.SetActive(false);
                        }
                    }
                    else if (character.listFaces.ContainsKey("normal"))
                    {
                        imgFace.SetActive(true);
                        imgFace.GetComponent<Image>().sprite = character.listFaces["normal"];
                    }
                    else
                    {
                        imgFace.SetActive(false);
                    }
                    if (dialog.dialogAction != null)
                    {
                        if (dialog.dialogAction.myDelegateFunction != null)
                        {
                            dialog.dialogAction.myDelegateFunction();
                        }
                        if (dialog.dialogAction.boolHideCharacters)
                        {
                            showCharacters(false);
                        }
                        if (dialog.dialogAction.boolShowCharacters)
                        {
                            showCharacters(true);
                        }
                        if (dialog.dialogAction.boolChangeSpriteImage)
                        {
                            showImageSprite(dialog.dialogAction.changeSpriteImage);
                        }
                        if (dialog.dialogAction.boolChangeSpriteBg)
                        {
                            changeLocation(dialog.dialogAction.changeSpriteBg, dialog.dialogAction.nameZone);
                        }
                        if (character != null)
                        {
                            // Swaps the base sprite of the first slot whose character has the
                            // speaker's name; the match is by name, not by code.
                            if (dialog.dialogAction.changeSpriteBase != null)
                            {
                                if (character1 != null && character1.name == character.name && character1.listSpriteBase[dialog.dialogAction.changeSpriteBase] != null)
                                {
                                    spriteP1.GetComponent<Image>().sprite = character1.listSpriteBase[dialog.dialogAction.changeSpriteBase];
                                }
                                else if (character2 != null && character2.name == character.name && character2.listSpriteBase[dialog.dialogAction.changeSpriteBase] != null)
                                {
                                    spriteP2.GetComponent<Image>().sprite = character2.listSpriteBase[dialog.dialogAction.changeSpriteBase];
                                }
                                else if (character3 != null && character3.name == character.name && character3.listSpriteBase[dialog.dialogAction.changeSpriteBase] != null)
                                {
                                    spriteP3.GetComponent<Image>().sprite = character3.listSpriteBase[dialog.dialogAction.changeSpriteBase];
                                }
                            }
                        }
                    }
                }
                else if (dialog.dialogType == 1)
                {
                    // Choice question labelled with the speaker's name.
                    setImgQuestion(character.name, dialog);
                }
                else if (dialog.dialogType == 2)
                {
                    // Saves the characters, the scene code, its location and the chapter indices,
                    // and records the speaker as the enemy before the battle state.
                    saveCharacters(listCharacters);
                    if (listScenes[indexScene] != null)
                    {
                        Utils.saveDataCode("currentScene", listScenes[indexScene].code);
                        saveLocation(listScenes[indexScene].location.code);
                    }

                    GameManager.sharedInstance.setCurrentEnemy(character.code);
                    chapter.saveChapterData(indexScene, indexDialog);
                    GameManager.sharedInstance.changeGameState(GameState.inGameCard);
                }
                else if (dialog.dialogType == 3)
                {
                    // Reward granted by the code held in the dialog text; any delegate runs after
                    // the panel opens.
                    showGetItem(dialog.text);
                    if (dialog.dialogAction != null && dialog.dialogAction.myDelegateFunction != null)
                    {
                        dialog.dialogAction.myDelegateFunction();
                    }
                }
                else if (dialog.dialogType == 4)
                {
                    // Text input labelled with the speaker's name.
                    setImgQuestionInput(character.name, dialog);
                }
            }
        }
    }
    /// <summary>
    /// Stores the visibility flag. Showing re-enables only the occupied slots, while hiding turns
    /// off all three but keeps character1–3, so a later show restores them.
    /// </summary>
    private void showCharacters(bool show)
    {
        boolMostrarCharacters = show;
        if (show)
        {
            if (character1 != null)
            {
                spriteP1.SetActive(true);
            }
            if (character2 != null)
            {
                spriteP2.SetActive(true);
            }
            if (character3 != null)
            {
                spriteP3.SetActive(true);
            }
        }
        else
        {
            spriteP1.SetActive(false);
            spriteP2.SetActive(false);
            spriteP3.SetActive(false);
        }
    }

    /// <summary>
    /// A sprite replaces the background with a full image; null switches back to the background.
    /// </summary>
    private void showImageSprite(Sprite sprite)
    {
        if (sprite != null)
        {
            spriteBg.SetActive(false);
            spriteImage.SetActive(true);
            spriteImage.GetComponent<Image>().sprite = sprite;
        }
        else
        {
            spriteBg.SetActive(true);
            spriteImage.SetActive(false);
        }
    }

    /// <summary>
    /// Changes the background sprite and zone label and hides any full image that was covering
    /// them.
    /// </summary>
    private void changeLocation(Sprite sprite, string nameZone)
    {
        spriteBg.SetActive(true);
        spriteImage.SetActive(false);
        txtZone.GetComponent<Text>().text = nameZone;
        spriteBg.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Opens a Yes/No panel on the canvas. Yes only closes the panel; No closes it and sends the
    /// game to the map.
    /// </summary>
    private bool confirmChangeScene()
    {
        bool response = false;
        GameObject pnlConfirmBetPrefab = Resources.Load("prefabs/Shop/pnlConfirmMessage") as GameObject;
        GameObject pnlConfirmChangeScene = Instantiate(pnlConfirmBetPrefab, cnvVn.transform.position, Quaternion.identity);
        // Passing true keeps the world position, so the panel stays where it was spawned at the
        // canvas position.
        pnlConfirmChangeScene.transform.SetParent(cnvVn.transform, true);
        pnlConfirmChangeScene.transform.localScale = new Vector3(1f, 1f, 1f);
        Transform lblMessageShop = pnlConfirmChangeScene.transform.Find("lblHeader");
        // The "\r\n" splits the header over two lines.
        lblMessageShop.GetComponent<Text>().text = "Continuar la \r\n siguiente escena?";

        Transform btnYes = pnlConfirmChangeScene.transform.Find("btnYes");
        btnYes.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmChangeScene.gameObject);
            response = true;
        });

        Transform btnNo = pnlConfirmChangeScene.transform.Find("btnNo");
        btnNo.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmChangeScene.gameObject);
            GameManager.sharedInstance.changeGameState(GameState.inMap);
        });
        return response;
    }

    /// <summary>
    /// Same panel and button behaviour as confirmChangeScene, with a free-area header.
    /// </summary>
    private bool confirmFreeArea()
    {
        bool response = false;
        GameObject pnlConfirmBetPrefab = Resources.Load("prefabs/Shop/pnlConfirmMessage") as GameObject;
        GameObject pnlConfirmChangeScene = Instantiate(pnlConfirmBetPrefab, cnvVn.transform.position, Quaternion.identity);
        pnlConfirmChangeScene.transform.SetParent(cnvVn.transform, true);
        pnlConfirmChangeScene.transform.localScale = new Vector3(1f, 1f, 1f);
        Transform lblMessageShop = pnlConfirmChangeScene.transform.Find("lblHeader");
        lblMessageShop.GetComponent<Text>().text = "Ingresar al Free Area (Solo pelea)?";

        Transform btnYes = pnlConfirmChangeScene.transform.Find("btnYes");
        btnYes.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmChangeScene.gameObject);
            response = true;
        });

        Transform btnNo = pnlConfirmChangeScene.transform.Find("btnNo");
        btnNo.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmChangeScene.gameObject);
            GameManager.sharedInstance.changeGameState(GameState.inMap);
        });
        return response;
    }

    /// <summary>
    /// Called by the portrait attack buttons. It saves character state and stores the enemy code
    /// through Utils before switching to the card game.
    /// </summary>
    public void enterCardBattle(Character c)
    {
        saveCharacters(listCharacters);
        Utils.saveDataCode("currentEnemy", c.code);
        GameManager.sharedInstance.changeGameState(GameState.inGameCard);
    }

    /// <summary>
    /// Looks the code up first among items and then among cards, grants whatever matches, and opens
    /// a panel showing it. If both match, the card's name, sprite and text are shown and both are
    /// granted; with no match, the panel shows empty text and no sprite.
    /// </summary>
    public void showGetItem(string code)
    {
        string title = "";
        Sprite sprite = null;
        string details = "";

        Item itemGet = null;
        Card cardGet = null;

        if (code != null)
        {
            foreach (Item item in listItems)
            {
                if (item.code == code)
                {
                    title = item.name;
                    sprite = item.sprite;
                    details = item.description;

                    itemGet = item;

                    break;
                }
            }

            foreach (Card card in listAllCards.listCards)
            {
                if (card.code == code)
                {
                    title = card.name;
                    sprite = card.spritePortrait;
                    details = card.description;

                    cardGet = card;
                    break;
                }
            }
        }
        if (itemGet != null)
        {
            Utils.addItemInventory(itemGet);
        }
        if (cardGet != null)
        {
            Utils.addCardInventory(cardGet);
        }
        GameObject pnlGetItemPrefab = Resources.Load("prefabs/pnlGetItem") as GameObject;
        GameObject pnlGetItem = Instantiate(pnlGetItemPrefab, cnvVn.transform.position, Quaternion.identity);
        // Parented under pointCreation, which places it with the question panels rather than on
        // the canvas root.
        pnlGetItem.transform.SetParent(pointCreation.transform);
        pnlGetItem.transform.localScale = new Vector3(1f, 1f, 1f);

        Transform lblItemName = pnlGetItem.GetComponent<Transform>().Find("lblItemName");
        lblItemName.gameObject.GetComponent<Text>().text = title;

        Transform lblItem = pnlGetItem.GetComponent<Transform>().Find("lblItem");
        lblItem.gameObject.GetComponent<Image>().sprite = sprite;

        Transform lblDetails = pnlGetItem.GetComponent<Transform>().Find("lblDetails");
        lblDetails.gameObject.GetComponent<Text>().text = details;

        Transform btnAccept = pnlGetItem.transform.Find("btnAccept");
        // Accept only closes the panel; the dialogue still advances through the message box.
        btnAccept.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlGetItem.gameObject);
        });
    }

    /// <summary>
    /// Each character persists its own state; dialog type 2 and enterCardBattle call this before
    /// the card game.
    /// </summary>
    public void saveCharacters(List<Character> listCharacters)
    {
        foreach (Character character in listCharacters)
        {
            character.saveCharacterData();
        }
    }

    /// <summary>
    /// Null entries are skipped; each remaining character restores its own saved state.
    /// </summary>
    public void loadCharacters(List<Character> listCharacters)
    {
        for (int i = 0; i < listCharacters.Count; i++)
        {
            if (listCharacters[i] != null)
            {
                listCharacters[i].loadCharacterData();
            }
        }
    }

    /// <summary>
    /// Stores the location code under "currentLocation".
    /// </summary>
    public void saveLocation(string code)
    {
        Utils.saveDataCode("currentLocation", code);
    }
    /// <summary>
    /// Fills the presentation panel from the character and plays its timeline from the start.
    /// Rarity 1–5 lights that many stars; any other value leaves the stars as they were last set.
    /// </summary>
    private void showPresentation(Character newCharacter)
    {
        Transform lblName = pnlPresentation.transform.Find("lblName");
        lblName.gameObject.GetComponent<Text>().text = newCharacter.name;

        Transform lblDetails = pnlPresentation.transform.Find("lblDetails");
        lblDetails.gameObject.GetComponent<Text>().text = newCharacter.description;

        Transform lblMoreDetails = pnlPresentation.transform.Find("lblMoreDetails");
        lblMoreDetails.gameObject.GetComponent<Text>().text = newCharacter.tastes;

        Transform lblPhrase = pnlPresentation.transform.Find("lblPhrase");
        lblPhrase.gameObject.GetComponent<Text>().text = newCharacter.phrase;

        Transform imgEnemy = pnlPresentation.transform.Find("imgEnemy");
        imgEnemy.gameObject.GetComponent<Image>().sprite = newCharacter.spriteBase;

        Transform panel = pnlPresentation.GetComponent<Transform>();
        // Clicking the panel itself hides it.
        Button btnExit = panel.GetComponent<Button>();
        btnExit.onClick.AddListener(() =>
        {
            pnlPresentation.SetActive(false);
        });

        Transform imgStars = pnlPresentation.GetComponent<Transform>().Find("imgStars");
        switch (newCharacter.rarity)
        {
            case 5:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(true);
                break;
            case 4:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            case 3:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            case 2:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            case 1:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
        }



        pnlPresentation.SetActive(true);
        // Resetting initialTime before Play makes the timeline run from the start each time.
        pnlPresentationPlayable.initialTime = 0;
        pnlPresentationPlayable.Play();
    }

    /// <summary>
    /// Shows the message box and swaps which toggle button is visible.
    /// </summary>
    private void showImgMessage()
    {
        imgMessage.SetActive(true);
        btnShow.SetActive(false);
        btnHide.SetActive(true);
    }
    /// <summary>
    /// Hides the message box; with it hidden, clicks cannot advance the dialogue.
    /// </summary>
    private void hideImgMessage()
    {
        imgMessage.SetActive(false);
        btnShow.SetActive(true);
        btnHide.SetActive(false);
    }
    /// <summary>
    /// Narration-style message: the speaker name is cleared.
    /// </summary>
    private void setImageMessage(string message)
    {
        txtCharacter.GetComponent<Text>().text = "";
        txtMessage.GetComponent<Text>().text = message;
    }

    /// <summary>
    /// Writes a title into the name field and a message into the text field.
    /// </summary>
    private void setImageMessage2(string title, string message)
    {
        txtCharacter.GetComponent<Text>().text = title;
        txtMessage.GetComponent<Text>().text = message;
    }

    /// <summary>
    /// Builds a choice panel with one button per alternative. Clicking alternative i shows answer i
    /// as the reply, closes the panel, runs action i, splices in the action's follow-up dialogs,
    /// and can swap the speaker's portrait.
    /// </summary>
    private void setImgQuestion(string character, Dialog dialog)
    {
        GameObject pnlQuestionPrefab = Resources.Load("prefabs/pnlQuestion") as GameObject;
        GameObject pnlAlternativePrefab = Resources.Load("prefabs/pnlAlternative") as GameObject;

        pnlQuestion = Instantiate(pnlQuestionPrefab, pointCreation.transform.position, Quaternion.identity);
        pnlQuestion.transform.SetParent(pointCreation.transform);
        pnlQuestion.transform.localScale = new Vector3(1f, 1f, 1f);

        Transform txtQuestion = pnlQuestion.GetComponent<Transform>().Find("txtQuestion");
        txtQuestion.gameObject.GetComponent<Text>().text = dialog.text;

        Transform pnlAlternatives = pnlQuestion.GetComponent<Transform>().Find("pnlAlternatives");
        GameObject panelAlternativesScrole = pnlAlternatives.gameObject;

        Transform pnlAlternativesViewport = panelAlternativesScrole.GetComponent<Transform>().Find("pnlAlternativesViewport");
        Transform pnlAlternativesContent = pnlAlternativesViewport.gameObject.GetComponent<Transform>().Find("pnlAlternativesContent");
        GameObject panelAlternatives = pnlAlternativesContent.gameObject;

        inQuestion = true;
        listAlternatives = dialog.alternatives;
        listAnswers = dialog.answers;
        listAlternativesActions = dialog.listAlternativesActions;
        for (int i = 0; i < dialog.alternatives.Count; i++)
        {
            GameObject pnlAlternativeNew = Instantiate(pnlAlternativePrefab, panelAlternativesScrole.transform.position, Quaternion.identity);
            Transform txtAlternative = pnlAlternativeNew.GetComponent<Transform>().Find("txtAlternative");
            txtAlternative.gameObject.GetComponent<Text>().text = dialog.alternatives[i];
            pnlAlternativeNew.transform.SetParent(panelAlternatives.transform, false);
            pnlAlternativeNew.transform.localScale = new Vector3(1f, 1f, 1f);

            // Each listener needs its own copy, because the for-loop variable is shared across
            // iterations and would read as the final count.
            int iLocal = i;

            Button btnAlternative = pnlAlternativeNew.GetComponent<Button>();
            if (dialog.answers != null)
            {
                if (dialog.answers[iLocal] != null)
                {
                    btnAlternative.onClick.AddListener(() =>
                    {
                        Debug.Log("index : " + iLocal);
                        selectAlternative(character, dialog.answers[iLocal]);
                        if (listAlternativesActions != null && listAlternativesActions[iLocal] != null)
                        {
                            listAlternativesActions[iLocal].myDelegateFunction();

                            if (listAlternativesActions[iLocal].dialogsAlternativeNext != null)
                            {
                                // Inserts the follow-up dialogs right after the current one. For
                                // example, with indexDialog 2 and 6 dialogs, entries 0–2, then two
                                // new ones, then entries 3–5 make 8 dialogs, and the next click
                                // shows the first inserted dialog at index 3.
                                List<Dialog> listDialogsMix = listDialogs.GetRange(0, indexDialog + 1);
                                listDialogsMix.AddRange(listAlternativesActions[iLocal].dialogsAlternativeNext);
                                listDialogsMix.AddRange(listDialogs.GetRange(indexDialog + 1, listDialogs.Count - (indexDialog + 1)));
                                listDialogs = listDialogsMix;
                            }

                            if (character != null && listAlternativesActions[iLocal].changeSpriteBase != null)
                            {
                                // Here character is the speaker's name, so slots are matched by
                                // name.
                                if (character1 != null && character1.name == character && character1.listSpriteBase[listAlternativesActions[iLocal].changeSpriteBase] != null)
                                {
                                    spriteP1.GetComponent<Image>().sprite = character1.listSpriteBase[listAlternativesActions[iLocal].changeSpriteBase];
                                }
                                else if (character2 != null && character2.name == character && character2.listSpriteBase[listAlternativesActions[iLocal].changeSpriteBase] != null)
                                {
                                    spriteP2.GetComponent<Image>().sprite = character2.listSpriteBase[listAlternativesActions[iLocal].changeSpriteBase];

                                }
                                else if (character3 != null && character3.name == character && character3.listSpriteBase[listAlternativesActions[iLocal].changeSpriteBase] != null)
                                {
                                    spriteP3.GetComponent<Image>().sprite = character3.listSpriteBase[listAlternativesActions[iLocal].changeSpriteBase];
                                }
                            }
                        }
                    });
                }
                else
                {
                    // A null answer, or no answers at all, gives an empty reply and runs no
                    // action.
                    btnAlternative.onClick.AddListener(() => { selectAlternative(character, ""); });
                }
            }
            else
            {
                btnAlternative.onClick.AddListener(() => { selectAlternative(character, ""); });
            }
        }
    }

    private void changeSpriteBase()
    {

    }

    /// <summary>
    /// Builds a single text-input panel. On Accept, the typed text is stored in dialogAction.value
    /// before its delegate runs, so the delegate can read it; then the panel closes and dialogue
    /// input is unblocked.
    /// </summary>
    private void setImgQuestionInput(string character, Dialog dialog)
    {
        GameObject pnlQuestionPrefab = Resources.Load("prefabs/pnlQuestionInput") as GameObject;

        pnlQuestion = Instantiate(pnlQuestionPrefab, pointCreation.transform.position, Quaternion.identity);
        pnlQuestion.transform.SetParent(pointCreation.transform);
        pnlQuestion.transform.localScale = new Vector3(1f, 1f, 1f);

        Transform txtQuestion = pnlQuestion.GetComponent<Transform>().Find("txtQuestion");
        txtQuestion.gameObject.GetComponent<Text>().text = dialog.text;

        Transform txtInput = pnlQuestion.GetComponent<Transform>().Find("txtInput");
        InputField txtInputData = txtInput.gameObject.GetComponent<InputField>();

        Transform btnAccept = pnlQuestion.GetComponent<Transform>().Find("btnAccept");

        Button btnAcceptInput = btnAccept.gameObject.GetComponent<Button>();

        btnAcceptInput.onClick.AddListener(() =>
        {
            if (dialog.dialogAction != null)
            {

                dialog.dialogAction.value = txtInputData.text;
                dialog.dialogAction.myDelegateFunction();
            }
            inQuestion = false;
            Destroy(pnlQuestion);
        });

        // Set after the wiring; from here until Accept, clicks on the message box are ignored.
        inQuestion = true;
    }

    /// <summary>
    /// Shows the reply under the speaker's name, clears inQuestion, and destroys the open question
    /// panel.
    /// </summary>
    private void selectAlternative(string character, string alternative)
    {
        txtCharacter.GetComponent<Text>().text = character;
        txtMessage.GetComponent<Text>().text = alternative;

        inQuestion = false;
        Destroy(pnlQuestion);
    }

    /// <summary>
    /// Clears the speaker name and message text.
    /// </summary>
    private void cleanImgMessage()
    {
        txtCharacter.GetComponent<Text>().text = "";
        txtMessage.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Linear search for the first character with this code. It returns null when the list is
    /// missing or the code is unknown; showDialog reads that null as narration.
    /// </summary>
    private Character getCharacterEntity(string code)
    {
        if (listCharacters != null)
        {
            foreach (Character character in listCharacters)
            {
                if (character.code == code)
                {
                    return character;
                }
            }
        }
        return null;
    }

    #endregion


    #region INIT_ANIMATIONS
    /// <summary>
    /// Puts the character in the first free slot, from 1 to 3, and does nothing if it is already in
    /// a slot it reaches first. When all three slots hold other characters, slot 1 is overwritten.
    /// Nothing is placed while boolMostrarCharacters is false.
    /// </summary>
    private void addCharacterToScene(Character newCharacter)
    {
        if (boolMostrarCharacters)
        {
            if (character1 == null)
            {
                character1 = newCharacter;
                showCharacter(newCharacter, 1);
            }
            else if (character1.code == newCharacter.code)
            {
                Debug.Log("Ya en escena");
            }
            else if (character2 == null)
            {
                character2 = newCharacter;
                showCharacter(newCharacter, 2);
            }
            else if (character2.code == newCharacter.code)
            {
                Debug.Log("Ya en escena");
            }
            else if (character3 == null)
            {
                character3 = newCharacter;
                showCharacter(newCharacter, 3);
            }
            else if (character3.code == newCharacter.code)
            {
                Debug.Log("Ya en escena");
            }
            else if (character1 != null && character2 != null && character3 != null && character1.code != newCharacter.code && character2.code != newCharacter.code && character3.code != newCharacter.code)
            {
                character1 = newCharacter;
                showCharacter(newCharacter, 1);
            }
        }

    }

    /// <summary>
    /// Hides all three slots and frees them, so the next speakers fill slots from 1 again.
    /// </summary>
    private void removeAllCharacters()
    {
        spriteP1.SetActive(false);
        spriteP2.SetActive(false);
        spriteP3.SetActive(false);
        character1 = null;
        character2 = null;
        character3 = null;
    }

    /// <summary>
    /// Frees the first slot, checked in order 1 to 3, whose character has the same code.
    /// </summary>
    private void removeCharacter(Character character)
    {
        if (character1.code == character.code)
        {
            spriteP1.SetActive(false);
            character1 = null;
        }
        else if (character2.code == character.code)
        {
            spriteP2.SetActive(false);
            character2 = null;
        }
        else if (character3.code == character.code)
        {
            spriteP3.SetActive(false);
            character3 = null;
        }
    }

    /// <summary>
    /// Dims all three slots, then shows the chosen slot at full colour with the character's sprite,
    /// name, level and stars. The result is that only the newest speaker is highlighted.
    /// </summary>
    private void showCharacter(Character character, int index)
    {
        spriteP1.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
        spriteP2.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
        spriteP3.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);

        if (index == 1)
        {
            spriteP1.SetActive(true);
            spriteP1.GetComponent<Image>().sprite = character.spriteBase;
            spriteP1.GetComponent<Image>().color = new Color(255, 255, 255);

            Transform imgP1 = spriteP1.GetComponent<Transform>().Find("imgP1");
            Transform txtP1Name = imgP1.GetComponent<Transform>().Find("txtP1Name");
            Transform txtP1Lv = imgP1.GetComponent<Transform>().Find("txtP1Lv");

            txtP1Name.gameObject.GetComponent<Text>().text = character.name;
            txtP1Lv.gameObject.GetComponent<Text>().text = character.level.ToString();

            showCharacterStars(1, character.rarity);


            Transform btnAttack = spriteP1.GetComponent<Transform>().Find("btnAttack");
            GameObject btnAttackLocal = btnAttack.gameObject;
            // The attack button is visible only in the free area.
            btnAttackLocal.SetActive(inFreeArea);
            Button btnAtackHandle = btnAttackLocal.GetComponent<Button>();
            // Clearing listeners first stops a reused slot from also opening a battle with its
            // previous character.
            btnAtackHandle.onClick.RemoveAllListeners();
            btnAtackHandle.onClick.AddListener(() =>
            {
                enterCardBattle(character);
            });


            // The name plate doubles as a button that opens the character details panel.
            Transform btnShowDetail = spriteP1.GetComponent<Transform>().Find("imgP1");
            btnShowDetail.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            btnShowDetail.gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                showMessage(character);
            });
        } else if (index == 2)
        {
            spriteP2.SetActive(true);
            spriteP2.GetComponent<Image>().sprite = character.spriteBase;
            spriteP2.GetComponent<Image>().color = new Color(255, 255, 255);

            Transform imgP2 = spriteP2.GetComponent<Transform>().Find("imgP2");
            Transform txtP2Name = imgP2.GetComponent<Transform>().Find("txtP2Name");
            Transform txtP2Lv = imgP2.GetComponent<Transform>().Find("txtP2Lv");

            txtP2Name.gameObject.GetComponent<Text>().text = character.name;
            txtP2Lv.gameObject.GetComponent<Text>().text = character.level.ToString();
            showCharacterStars(2, character.rarity);


            Transform btnAttack = spriteP2.GetComponent<Transform>().Find("btnAttack");

            GameObject btnAttackLocal = btnAttack.gameObject;
            btnAttackLocal.SetActive(inFreeArea);

            Button btnAtackHandle = btnAttackLocal.GetComponent<Button>();
            btnAtackHandle.onClick.RemoveAllListeners();
            btnAtackHandle.onClick.AddListener(() =>
            {
                enterCardBattle(character);
            });


            Transform btnShowDetail = spriteP2.GetComponent<Transform>().Find("imgP2");
            btnShowDetail.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            btnShowDetail.gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                showMessage(character);
            });
        } else if (index == 3)
        {
            spriteP3.SetActive(true);
            spriteP3.GetComponent<Image>().sprite = character.spriteBase;
            spriteP3.GetComponent<Image>().color = new Color(255, 255, 255);

            Transform imgP3 = spriteP3.GetComponent<Transform>().Find("imgP3");
            Transform txtP3Name = imgP3.GetComponent<Transform>().Find("txtP3Name");
            Transform txtP3Lv = imgP3.GetComponent<Transform>().Find("txtP3Lv");

            txtP3Name.gameObject.GetComponent<Text>().text = character.name;
            txtP3Lv.gameObject.GetComponent<Text>().text = character.level.ToString();
            showCharacterStars(3, character.rarity);

            Transform btnAttack = spriteP3.GetComponent<Transform>().Find("btnAttack");
            GameObject btnAttackLocal = btnAttack.gameObject;
            btnAttackLocal.SetActive(inFreeArea);


            Button btnAtackHandle = btnAttackLocal.GetComponent<Button>();
            btnAtackHandle.onClick.RemoveAllListeners();
            btnAtackHandle.onClick.AddListener(() =>
            {
                enterCardBattle(character);
            });
            Transform btnShowDetail = spriteP3.GetComponent<Transform>().Find("imgP3");
            btnShowDetail.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            btnShowDetail.gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                showMessage(character);
            });
        }
    }

    /// <summary>
    /// Lights rarity-many stars, from 1 to 5, under the slot's star group. Other rarity values
    /// leave the stars unchanged, and an index outside 1–3 leaves imgStars null.
    /// </summary>
    private void showCharacterStars(int index, int rarity)
    {

        Transform imgStars = null;
        if (index == 1)
        {
            imgStars = spriteP1.GetComponent<Transform>().Find("imgP1Stars");
        } else if (index == 2)
        {
            imgStars = spriteP2.GetComponent<Transform>().Find("imgP2Stars");
        } else if (index == 3)
        {
            imgStars = spriteP3.GetComponent<Transform>().Find("imgP3Stars");
        }

        switch (rarity)
        {
            case 5:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(true);
                break;
            case 4:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            case 3:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            case 2:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            case 1:
                imgStars.GetComponent<Transform>().Find("imgStar1").gameObject.SetActive(true);
                imgStars.GetComponent<Transform>().Find("imgStar2").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar3").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar4").gameObject.SetActive(false);
                imgStars.GetComponent<Transform>().Find("imgStar5").gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens a details panel with the character's face, name, description, and win/loss counts with
    /// percentages; clicking the panel closes it.
    /// </summary>
    private void showMessage(Character character)
    {
        GameObject pnlCharacterDetailsPrefab = Resources.Load("prefabs/pnlCharacterDetails") as GameObject;
        GameObject pnlMessage = Instantiate(pnlCharacterDetailsPrefab, cnvVn.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvVn.transform, true);
        pnlMessage.transform.localScale = new Vector3(1f, 1f, 1f);

        if (character.listFaces.ContainsKey("normal"))
        {
            Transform imgFace = pnlMessage.transform.Find("imgFace");
            imgFace.gameObject.GetComponent<Image>().sprite = character.listFaces["normal"];
        }

        Transform lblName = pnlMessage.transform.Find("lblName");
        lblName.gameObject.GetComponent<Text>().text = character.name;

        Transform lblDetails = pnlMessage.transform.Find("lblDetails");
        lblDetails.gameObject.GetComponent<Text>().text = character.description;



        // With no games played, the percentages show "--" instead of 0/0, which as a float would
        // give NaN.
        if (character.win == 0 && character.lose == 0)
        {
            Transform lblWinQuantity = pnlMessage.transform.Find("lblWinQuantity");
            lblWinQuantity.gameObject.GetComponent<Text>().text = "0";

            Transform lblWinPerc = pnlMessage.transform.Find("lblWinPerc");
            lblWinPerc.gameObject.GetComponent<Text>().text = "-- % ";

            Transform lblLoseQuantity = pnlMessage.transform.Find("lblLoseQuantity");
            lblLoseQuantity.gameObject.GetComponent<Text>().text = "0";

            Transform lblLosePerc = pnlMessage.transform.Find("lblLosePerc");
            lblLosePerc.gameObject.GetComponent<Text>().text = "-- % ";
        }
        else
        {
            // For example, 3 wins and 1 loss give 3/4 = 0.75, so 75 % wins and 25 % losses; the
            // float cast avoids integer division.
            float winPerc = ((float)character.win / (character.win + character.lose));
            winPerc = winPerc * 100;
            Transform lblWinQuantity = pnlMessage.transform.Find("lblWinQuantity");
            lblWinQuantity.gameObject.GetComponent<Text>().text = character.win.ToString();

            Transform lblWinPerc = pnlMessage.transform.Find("lblWinPerc");
            lblWinPerc.gameObject.GetComponent<Text>().text = winPerc.ToString() + " % ";

            float lostPerc = ((float)character.lose / (character.win + character.lose));
            lostPerc = lostPerc * 100;
            Transform lblLoseQuantity = pnlMessage.transform.Find("lblLoseQuantity");
            lblLoseQuantity.gameObject.GetComponent<Text>().text = character.lose.ToString();

            Transform lblLosePerc = pnlMessage.transform.Find("lblLosePerc");
            lblLosePerc.gameObject.GetComponent<Text>().text = lostPerc.ToString() + " % ";
        }

        // Clicking anywhere on the panel destroys it.
        pnlMessage.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlMessage);
        });
    }
    #endregion
}
