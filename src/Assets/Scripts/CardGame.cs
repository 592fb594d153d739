/*
 * Runs a three-slot versus three-slot card battle scene in Unity. Awake publishes the static
 * shared instance and loads the item list and inventory. Start then calls init, which reads saved
 * audio and speed settings, rebuilds the player and deck from the save file, loads chapter
 * characters, decks, scenes and rewards, loads the enemy and its deck, dresses the arena for the
 * location, and enters the set phase. Weather is one CardEffect held in currentWeather:
 * changeWeather places it and applies it to each existing card entity, and nextTurnWeather counts
 * it down and either reapplies or clears it. Update turns mouse clicks into enemy or ally
 * selections, gated by the selectEnemys and selectAllies flags and by the static gamePhase.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour{
    /// <summary>
    /// Built in init from the saved name and money; energy is set to 10 whatever the save holds.
    /// </summary>
    private Player player;
    /// <summary>
    /// Found in listCharacters by the saved "currentEnemy" code, so it is null when no character
    /// has that code.
    /// </summary>
    private Character enemy;
    /// <summary>
    /// Scene objects for the three player and three enemy slots; selectEnemy looks for a child
    /// named "pointCreation" under each enemy cube to hang the target arrow on.
    /// </summary>
    public GameObject cubeCardPlayer1;
    public GameObject cubeCardPlayer2;
    public GameObject cubeCardPlayer3;
    public GameObject cubeCardEnemy1;
    public GameObject cubeCardEnemy2;
    public GameObject cubeCardEnemy3;
    public GameObject cameraEnemy;
    public GameObject cameraPlayer;
    public GameObject cameraPlayer1;
    public GameObject cameraPlayer2;
    public GameObject cameraPlayer3;
    public GameObject cameraEnemy1;
    public GameObject cameraEnemy2;
    public GameObject cameraEnemy3;
    public GameObject pointCreationCenter1;
    public GameObject pointCreationCenter2;
    public GameObject pointCreationCenter3;
    /// <summary>
    /// Canvas that the settings panel is parented to; init and playBackgroundMusic find the
    /// children "btnConfig" and "pointBackgroundMusic" under it.
    /// </summary>
    public GameObject cnvCardGame;
    public GameObject cameraMain; //CAMERA DO CANVAS
    /// <summary>
    /// loadLocation swaps these sprites; bgFloor is also the parent of the field-detail and weather
    /// sprites, and removeWeather destroys all of its children.
    /// </summary>
    public GameObject bgFront;
    public GameObject bgBack;
    public GameObject bgLeft;
    public GameObject bgRight;
    public GameObject bgFloor;
    /// <summary>
    /// Card codes from the save and from the enemy deck are turned into Card objects through
    /// getCardCode on this list.
    /// </summary>
    public ListCards listAllCards;  // contem todas as cartas que ainda nao estao em decks(para colocar efeito em runtime)
    public GameObject txtCurrentPhase;
    /// <summary>
    /// Filled in init in the same order as the saved or deck card codes, one entry per code.
    /// </summary>
    private List<Card> listCardsPlayer;
    private List<Card> listCardsEnemy;
    /// <summary>
    /// Loaded in init from the same resource path that Awake uses for listAllItems.
    /// </summary>
    private ListItems listItems;

    /// <summary>
    /// Set in Awake, so each newly awakened instance replaces the previous one; gamePhase is static
    /// and Update reads it to decide which clicks count.
    /// </summary>
    public static CardGame sharedInstance;
    public static CardGamePhase gamePhase;
    /// <summary>
    /// Entities in the six slots; every weather step checks each one for null before applying the
    /// effect.
    /// </summary>
    private CardEntity cardEntityP1;
    private CardEntity cardEntityP2;
    private CardEntity cardEntityP3;
    private CardEntity cardEntityE1;
    private CardEntity cardEntityE2;
    private CardEntity cardEntityE3;
    private GameObject pnlCardPrefab;
    private GameObject pnlPlayerArrowPrefab;
    private GameObject pnlEnemyArrowPrefab;
    private GameObject pnlSetPhase;
    private GameObject pnlChangeCard;
    private GameObject pnlCardDetails;
    private GameObject pnlCharacterSkills;
    private GameObject pnlConfirmSkill;
    private GameObject pnlSettings;
    /// <summary>
    /// selectEnemys and selectAllies turn on click handling in Update; selectEnemy1 to selectEnemy3
    /// record which enemy slots currently carry an arrow.
    /// </summary>
    private bool selectEnemys;
    private bool selectEnemy1;
    private bool selectEnemy2;
    private bool selectEnemy3;
    private bool selectAllies;
    private bool selectAlly1;
    private bool selectAlly2;
    private bool selectAlly3;
    /// <summary>
    /// Upper bound on how many enemies can be marked at once; selectEnemy only adds a new mark
    /// while the count is below it, so at 0 nothing can be newly marked.
    /// </summary>
    private int contMaxEnemyTargets;
    private int contMaxAllyTargets;
    private List<Character> listCharacters;
    /// <summary>
    /// Keyed by enemy code, with each value a list of card codes that init resolves into
    /// listCardsEnemy.
    /// </summary>
    private Dictionary<string, List<string>> listDecks;
    /// <summary>
    /// Keyed by enemy code; init hands the matching list to the enemy when one exists.
    /// </summary>
    private Dictionary<string, List<Reward>> listRewards;
    private ListItems listAllItems;
    private List<SaveGameEntity.ItemData> listInventoryItems;
    /// <summary>
    /// While one of these is true, the selectSkill branch of Update ignores clicks on that ally.
    /// </summary>
    private bool selectSkillAlly1 = false;
    private bool selectSkillAlly2 = false;
    private bool selectSkillAlly3 = false;
    private int rounds = 0;
    private int countStars = 0;
    private bool boolAllyKo = false;//1 ou mais player KO
    private bool boolNoDamage = false;
    private bool boolDivertResult = false;//resultado de effectDivert: una corrutina no devuelve su parametro
    /// <summary>
    /// Chosen in init from the scene whose code matches the saved "currentScene"; loadLocation does
    /// nothing while it is null.
    /// </summary>
    private Location currentLocation;
    /// <summary>
    /// Null when no weather is active; changeWeather only sets it while it is null, so a second
    /// weather is ignored until removeWeather clears the first.
    /// </summary>
    private CardEffect currentWeather;
    private AudioClip audioClipBg;

    private int setPhaseCardPlayerNumber;
    private int currentFirstTurn;
    private int currentPlayerWeight;
    private GameObject currentCamera;

    private bool boolItemConfirmSelected = false;
    private GameObject pnlConfirmItem;

    private CardSkill usedCardSkillP1;
    private CardSkill usedCardSkillP2;
    private CardSkill usedCardSkillP3;
    private CardSkill usedCardSkillE1;
    private CardSkill usedCardSkillE2;
    private CardSkill usedCardSkillE3;

    private List<string> listTurns;

    private GameObject pnlApplySkill;

    /// <summary>
    /// Awake runs before Start, so listAllItems and the inventory are ready before init and before
    /// any phase logic.
    /// </summary>
    void Awake(){
        sharedInstance = this;
        this.listAllItems = Resources.Load("ScriptableObject/Item/Lc_list_items") as ListItems;
        this.listInventoryItems = Utils.loadDataFile_3_items();  // carrega itens do inventario
    }

    /// <summary>
    /// Rebuilds the settings panel on every call: an existing clone is destroyed, a new one is
    /// instantiated, and listeners are attached to the fresh controls. Volumes are saved as
    /// whole-number percent strings and shown on 0 to 1 scrollbars, so a saved "75" puts the bar at
    /// 0.75.
    /// </summary>
    public void menuSettings(){
        GameObject pnlSettingsPrefab = Resources.Load("prefabs/pnlSettings") as GameObject;

        // The field only tells whether a panel was opened before; the panel to destroy is found by
        // its clone name under the canvas.
        if(this.pnlSettings != null){
            Destroy(cnvCardGame.transform.Find("pnlSettings(Clone)").gameObject);
        }

        this.pnlSettings = Instantiate(pnlSettingsPrefab, cnvCardGame.transform.position, Quaternion.identity);
        this.pnlSettings.transform.SetParent(cnvCardGame.transform, true);
        // SetParent with worldPositionStays true keeps the world scale, so the local scale is
        // reset to 1 to match the canvas.
        this.pnlSettings.transform.localScale = new Vector3(1, 1, 1);

        // The exit button destroys the panel and restarts the music; playBackgroundMusic reads
        // config_music, so a new volume takes effect here.
        this.pnlSettings.GetComponent<Transform>().Find("btnExitSettings").GetComponent<Button>().onClick.AddListener(delegate {
            Destroy(this.pnlSettings);
            playBackgroundMusic();
        });

        Scrollbar scbMusic = this.pnlSettings.GetComponent<Transform>().Find("scbMusic").GetComponent<Scrollbar>();
        Text txtMusic = this.pnlSettings.GetComponent<Transform>().Find("lblMusicValue").GetComponent<Text>();

        // SetValueWithoutNotify puts the saved value on the bar without firing onValueChanged, so
        // opening the panel does not re-save or reset anything.
        if(Utils.getSaveDataCode("config_music_volume") != null){
            String valorMusic = Utils.getSaveDataCode("config_music_volume");
            int intValor = Int32.Parse(valorMusic);
            scbMusic.SetValueWithoutNotify(intValor/100f);
            txtMusic.text = valorMusic;
        }

        // The raw 0 to 1 value is kept in config_music, and the saved value is rounded to percent:
        // a value of 0.756 is saved and shown as "76".
        scbMusic.onValueChanged.AddListener(delegate (float value) {
            this.config_music = value;
            int valor = Mathf.RoundToInt(value * 100f);
            txtMusic.text = valor.ToString();
            Utils.saveDataCode("config_music_volume", valor.ToString());
        });

        Scrollbar scbSfx = this.pnlSettings.GetComponent<Transform>().Find("scbSfx").GetComponent<Scrollbar>();
        Text txtSfx = this.pnlSettings.GetComponent<Transform>().Find("lblSfxValue").GetComponent<Text>();

        if(Utils.getSaveDataCode("config_sfx_volume") != null){
            String valorSfx = Utils.getSaveDataCode("config_sfx_volume");
            int intValor = Int32.Parse(valorSfx);
            scbSfx.SetValueWithoutNotify(intValor/100f);
            txtSfx.text = valorSfx;
        }

        // Same scheme as music: config_sfx holds the 0 to 1 value and "config_sfx_volume" holds
        // the rounded percent.
        scbSfx.onValueChanged.AddListener(delegate (float value) {
            this.config_sfx = value;
            int valor = Mathf.RoundToInt(value * 100f);
            txtSfx.text = valor.ToString();
            Utils.saveDataCode("config_sfx_volume", valor.ToString());
        });
        
        // Speed has two settings: scrollbar 0 is normal (config_vel 1, timeAttackSeconds 2,
        // timeShowAttack 1) and 1 is fast (2, 1, 0.5). With no saved speed, the bar and the
        // timings keep their current values.
        Scrollbar scbGameSpeed = this.pnlSettings.GetComponent<Transform>().Find("scbGameSpeed").GetComponent<Scrollbar>();
        Text lblGameSpeedValue = this.pnlSettings.GetComponent<Transform>().Find("lblGameSpeedValue").GetComponent<Text>();
        String game_speed = Utils.getSaveDataCode("config_game_speed");
        
        if(game_speed != null){
            if(game_speed.Equals("normal")){
                scbGameSpeed.SetValueWithoutNotify(0);
                this.config_vel = 1f;
                this.timeAttackSeconds = 2;
                this.timeShowAttack = 1;
                lblGameSpeedValue.text = "Normal";
            }else if(game_speed.Equals("fast")){
                scbGameSpeed.SetValueWithoutNotify(1);
                this.config_vel = 2f;
                this.timeAttackSeconds = 1;
                this.timeShowAttack = 0.5f;
                lblGameSpeedValue.text = "Fast";
            }
        }

        scbGameSpeed.onValueChanged.AddListener(delegate (float value) {
            // Only exactly 0 counts as normal; any other position, such as 0.3, is saved and
            // applied as fast.
            if(value == 0){//normal speed
                lblGameSpeedValue.text = "Normal";
                Utils.saveDataCode("config_game_speed", "normal");
                this.config_vel = 1f;
                this.timeAttackSeconds = 2;
                this.timeShowAttack = 1;
            }else{
                lblGameSpeedValue.text = "Fast";
                Utils.saveDataCode("config_game_speed", "fast");
                this.config_vel = 2f;
                this.timeAttackSeconds = 1;
                this.timeShowAttack = 0.5f;
            }
        });

        // These buttons only change the GameManager state; the panel is left as it is.
        this.pnlSettings.transform.Find("imgReturnMap").GetComponent<Button>().onClick.AddListener(delegate {
            GameManager.sharedInstance.changeGameState(GameState.inMap);
        });

        this.pnlSettings.transform.Find("imgReturnMenu").GetComponent<Button>().onClick.AddListener(delegate {
            GameManager.sharedInstance.changeGameState(GameState.menu);
        });
    }

    /// <summary>
    /// Does nothing when no clip is set. Otherwise it sets the volume from config_music and then
    /// assigns and plays the clip, so each call restarts the track at the current volume.
    /// </summary>
    private void playBackgroundMusic(){  // audio principal da cena
        if(this.audioClipBg != null){
            AudioSource audioSource = this.cnvCardGame.transform.Find("pointBackgroundMusic").GetComponent<AudioSource>();
            audioSource.volume = config_music;
            audioSource.clip = this.audioClipBg;
            audioSource.Play();
        }
    }

    /// <summary>
    /// The order is needed. Settings are read before the first playBackgroundMusic call so it uses
    /// the saved volume. Chapter data is loaded before loadEnemy because searchCharacter scans
    /// listCharacters. The enemy exists before its rewards are assigned.
    /// </summary>
    private void init(){
        //preload prefabs
        pnlCardPrefab = Resources.Load("prefabs/CardGame/pnlCard") as GameObject;
        pnlEnemyArrowPrefab = Resources.Load("prefabs/CardGame/pnlEnemyArrow") as GameObject;
        pnlPlayerArrowPrefab = Resources.Load("prefabs/CardGame/pnlPlayerArrow") as GameObject;

        //load configs, player , card, enemy, location, bg music
        if(Utils.getSaveDataCode("config_sfx_volume") != null){  // carrega configuracoes se estiverem presentes
            String valorSfx = Utils.getSaveDataCode("config_sfx_volume");
            int intValor = Int32.Parse(valorSfx);
            this.config_sfx = intValor/100f;
        }

        if(Utils.getSaveDataCode("config_music_volume") != null){
            String valorMusic = Utils.getSaveDataCode("config_music_volume");
            int intValor = Int32.Parse(valorMusic);
            this.config_music = intValor/100f;
        }

        // Calling Equals on the literal gives false when nothing is saved, so the normal timings
        // stay in place.
        if("fast".Equals(Utils.getSaveDataCode("config_game_speed"))){  // velocidade salva
            this.config_vel = 2f;
            this.timeAttackSeconds = 1;
            this.timeShowAttack = 0.5f;
        }

        // Opening settings from the config button goes through menuSettings, which replaces any
        // panel already open.
        this.cnvCardGame.transform.Find("btnConfig").gameObject.GetComponent<Button>().onClick.AddListener(delegate {
            this.menuSettings();
        });

        SaveGameEntity.SaveGameData saveGameData = Utils.loadDataFile();  // carrega saveGame

        this.player = new Player();
        this.player.fullName = saveGameData.SAVE_GAME_0_NAME;
        this.player.money = Int32.Parse(saveGameData.SAVE_GAME_1_MONEY);
        this.player.energy = 10;

        this.listCardsPlayer = new List<Card>();
        // One Card is added per saved code, so a code that appears twice gives two entries.
        foreach(String card in saveGameData.SAVE_GAME_2_CARDS){
            this.listCardsPlayer.Add(this.listAllCards.getCardCode(card));
        }

        // A missing chapter or scene key becomes "", so the chapter name passed on becomes just
        // "Data".
        String currentChapter = (Utils.getSaveDataCode("currentChapter") != null) ? Utils.getSaveDataCode("currentChapter") : "";
        String currentScene = (Utils.getSaveDataCode("currentScene") != null) ? Utils.getSaveDataCode("currentScene") : "";
        ChapterData chapterData = Utils.getChapter(currentChapter + "Data");

        if(chapterData.getListCharacters() != null){
            this.listCharacters = chapterData.getListCharacters();
        }

        if(chapterData.getListDecks() != null){
            this.listDecks = chapterData.getListDecks();
        }

        // On a match, currentLocation takes the location of that scene; if several scenes match,
        // the last one wins. firstLocation is overwritten by each scene that has a location, so
        // the fallback is the last such scene in the list. A matching scene with a null location
        // also ends in the fallback.
        if(chapterData.getScenes() != null){  // Cena possui location, data scene
            List<Scene> scenes = chapterData.getScenes();
            Location firstLocation = null;
            foreach(Scene scene in scenes){
                if(scene.code == currentScene){
                    this.currentLocation = scene.location;  // define a localizacao em que o jogo se passa
                }

                if(scene.location != null){
                    firstLocation = scene.location;
                }
            }

            if(this.currentLocation == null){  // caso nao tenha sido encontrado uma localizacao, atribui a primeira localizacao da lista
                this.currentLocation = firstLocation;
            }
        }

        if(chapterData.getListRewards() != null){
            this.listRewards = chapterData.getListRewards();
        }

        // Music starts here only when the chapter has a battle song; otherwise audioClipBg stays
        // unset and playBackgroundMusic stays silent.
        if(chapterData.getBattleSong() != null){
            this.audioClipBg = chapterData.getBattleSong();
            this.playBackgroundMusic();  // toca musica de background
        }

        loadEnemy();  // carrega inimigo e sua deck (fase com filtro do mapa)

        this.listItems = Resources.Load("ScriptableObject/Item/Lc_list_items") as ListItems;  // carrega itens
        // A fixed two-entry reward list is given to the enemy first; the chapter's list for this
        // enemy is passed through setListReward below only when it exists.
        List<Reward> listRewards = new List<Reward>();
        listRewards.Add(new Reward("001", 10f));
        listRewards.Add(new Reward("002", 50f));
        this.enemy.listRewards = listRewards;

        Debug.Log(GameManager.sharedInstance);
        // The deck key comes from GameManager, while loadEnemy uses the saved "currentEnemy" code,
        // so the two lookups read separate sources.
        String currentEnemy = GameManager.sharedInstance.getCurrentEnemy();
        
        this.listCardsEnemy = new List<Card>();
        if(this.listDecks[currentEnemy] != null){
            foreach(String card in this.listDecks[currentEnemy]){
                this.listCardsEnemy.Add(this.listAllCards.getCardCode(card));
            }
        }

        // colocar recompensa enemy
        List<Reward> currentListRewards = new List<Reward>();
        // All three checks must pass (dictionary present, key present, list not null); otherwise
        // the enemy keeps the fixed list set above.
        if(this.listRewards != null && this.listRewards.ContainsKey(currentEnemy) && this.listRewards[currentEnemy] != null){
            currentListRewards = this.listRewards[currentEnemy];
            enemy.setListReward(currentListRewards);
        }

        loadLocation();

        // Written once, after all setup steps have run.
        Utils.saveDataCode("battle_status", "0");
    }

    /// <summary>
    /// Looks up the enemy from the saved code and passes the result, which may be null, to
    /// loadCharacter.
    /// </summary>
    private void loadEnemy(){  // carrega o inimigo
        String enemyCode = Utils.getSaveDataCode("currentEnemy");
        this.enemy = this.searchCharacter(enemyCode);
        this.loadCharacter(this.enemy);
    }

    /// <summary>
    /// Linear scan that returns the first character whose code matches; it returns null when the
    /// list is null or nothing matches.
    /// </summary>
    private Character searchCharacter(String code){  // retorna o character caso encontre
        if(this.listCharacters != null){
            foreach(Character c in this.listCharacters){
                if(c.code == code){
                    return c;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The four wall sprites are always replaced when a location exists, but the floor material
    /// only changes when the location has a floor sprite.
    /// </summary>
    private void loadLocation(){
        Debug.Log("Location ");
        if(this.currentLocation != null){
            this.bgFront.GetComponent<SpriteRenderer>().sprite = currentLocation.spriteBgFront;
            this.bgBack.GetComponent<SpriteRenderer>().sprite = currentLocation.spriteBgBack;
            this.bgRight.GetComponent<SpriteRenderer>().sprite = currentLocation.spriteBgRight;
            this.bgLeft.GetComponent<SpriteRenderer>().sprite = currentLocation.spriteBgLeft;

            if(currentLocation.spriteFloor != null){
                Material m = Resources.Load("Materials/material_floor") as Material;
                m.SetTexture("_MainTex", currentLocation.spriteFloor.texture);
                this.bgFloor.GetComponent<MeshRenderer>().material = m;
            }

            this.showFieldDetails();
        }
    }

    /// <summary>
    /// Scatters five copies of the "fieldDetail0" sprite at random local x and z positions between
    /// -0.5 and 0.5 on the floor. Each copy is scaled to 0.04 on x and z.
    /// </summary>
    private void showFieldDetails(){
        float minPos = -0.5f;
        float maxPos = 0.5f;
        int totalDetails = 5;

        Sprite spriteF = Resources.Load("sprites/field/fieldDetail0", typeof(Sprite)) as Sprite;
        GameObject pnlFieldDetailPrefab = Resources.Load("prefabs/CardGame/pnlFieldDetail") as GameObject;

        for(int i = 0; i < totalDetails; i++){
            float xPos = UnityEngine.Random.Range(minPos, maxPos);
            float zPos = UnityEngine.Random.Range(minPos, maxPos);
            
            GameObject pnlFieldDetail = Instantiate(pnlFieldDetailPrefab, this.bgFloor.transform.position, Quaternion.identity);
            pnlFieldDetail.GetComponent<SpriteRenderer>().sprite = spriteF;
            pnlFieldDetail.transform.SetParent(this.bgFloor.transform);
            pnlFieldDetail.transform.localPosition = new Vector3(xPos, 0, zPos);
            pnlFieldDetail.transform.localScale = new Vector3(0.04f, 1, 0.04f);
            pnlFieldDetail.transform.eulerAngles = new Vector3(pnlFieldDetail.transform.eulerAngles.x, pnlFieldDetail.transform.eulerAngles.y + 90, pnlFieldDetail.transform.eulerAngles.z);  // rotaciona em 90 graus no eixo y (para ficar olhando para a camera)
        }
    }

    /// <summary>
    /// Clears the weather reference and destroys every child of bgFloor, which also removes the
    /// location details placed by showFieldDetails. Unity carries out Destroy at the end of the
    /// frame.
    /// </summary>
    private void removeWeather(){
        this.currentWeather = null;
        GameObject pnlWeather = this.bgFloor.GetComponent<Transform>().Find("pnlFieldDetail(Clone)").gameObject;
        
        foreach(Transform t in this.bgFloor.transform){ //remove todos que focarem como filhos
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Runs only when no weather is active and the effect is not null. It scatters ten smaller
    /// copies (0.01 scale) of the effect's sprite on the floor. It then applies the effect once to
    /// each slot that holds an entity, passing 0 and null.
    /// </summary>
    private void changeWeather(CardEffect cardEffect){  // remove tudo e coloca a nova imagem
        if(this.currentWeather == null && cardEffect != null){  // cria o clima caso nao tenha nenhum
            this.currentWeather = cardEffect;  // define o cardEffect como o clima
            // atualiza imagens chao tempo
            float minPos = -0.5f;
            float maxPos = 0.5f;
            int totalDetails = 10;
            
            Sprite spriteF = cardEffect.sprite;
            GameObject pnlFieldDetailPrefab = Resources.Load("prefabs/CardGame/pnlFieldDetail") as GameObject;

            for(int i = 0; i < totalDetails; i++){
                float xPos = UnityEngine.Random.Range(minPos, maxPos);
                float zPos = UnityEngine.Random.Range(minPos, maxPos);

                GameObject pnlFieldDetail = Instantiate(pnlFieldDetailPrefab, this.bgFloor.transform.position, Quaternion.identity);
                pnlFieldDetail.GetComponent<SpriteRenderer>().sprite = spriteF;
                pnlFieldDetail.transform.SetParent(this.bgFloor.transform);
                pnlFieldDetail.transform.localPosition = new Vector3(xPos, 0, zPos);
                pnlFieldDetail.transform.localScale = new Vector3(0.01f, 0.25f, 0.01f);
                pnlFieldDetail.transform.eulerAngles = new Vector3(pnlFieldDetail.transform.eulerAngles.x, pnlFieldDetail.transform.eulerAngles.y + 90, pnlFieldDetail.transform.eulerAngles.z);  // rotaciona em 90 graus no eixo y (para ficar olhando para a camera)
            }

            if(this.cardEntityP1 != null){
                this.cardEntityP1.applyEffect(this.currentWeather, 0, null);
            }
            if(this.cardEntityP2 != null){
                this.cardEntityP2.applyEffect(this.currentWeather, 0, null);
            }
            if(this.cardEntityP3 != null){
                this.cardEntityP3.applyEffect(this.currentWeather, 0, null);
            }
            if(this.cardEntityE1 != null){
                this.cardEntityE1.applyEffect(this.currentWeather, 0, null);
            }
            if(this.cardEntityE2 != null){
                this.cardEntityE2.applyEffect(this.currentWeather, 0, null);
            }
            if(this.cardEntityE3 != null){
                this.cardEntityE3.applyEffect(this.currentWeather, 0, null);
            }
        }
    }

    /// <summary>
    /// The counter on the shared CardEffect is decremented before it is checked. An effect placed
    /// with 3 is therefore reapplied on the next two calls (2, then 1) and removed on the third
    /// (0).
    /// </summary>
    private void nextTurnWeather(){
        if(this.currentWeather != null){
            this.currentWeather.cantTurnChangeWeather--;
            if(this.currentWeather.cantTurnChangeWeather > 0){  // se ainda puder agir como clima, ele aplica o efeito
                if(this.cardEntityP1 != null){
                    this.cardEntityP1.applyEffect(this.currentWeather, 0, null);
                }
                if(this.cardEntityP2 != null){
                    this.cardEntityP2.applyEffect(this.currentWeather, 0, null);
                }
                if(this.cardEntityP3 != null){
                    this.cardEntityP3.applyEffect(this.currentWeather, 0, null);
                }
                if(this.cardEntityE1 != null){
                    this.cardEntityE1.applyEffect(this.currentWeather, 0, null);
                }
                if(this.cardEntityE2 != null){
                    this.cardEntityE2.applyEffect(this.currentWeather, 0, null);
                }
                if(this.cardEntityE3 != null){
                    this.cardEntityE3.applyEffect(this.currentWeather, 0, null);
                }
            }else{  // caso seja <= 0, remove o clima do campo
                this.removeWeather();
            }
        }
    }

    /// <summary>
    /// init must finish before the set phase starts, because the phase logic relies on the player,
    /// the enemy and the decks it builds.
    /// </summary>
    void Start(){
        this.init();
        this.changeCardGamePhase(CardGamePhase.set);  // estado SET, onde bota o deck
    }

    void Update(){
        // Enemy clicks count only while selectEnemys is on and the phase is selectSkill or
        // selectTarget. A raycast of 100 units from getCamera must hit an object tagged for a slot
        // that has a living entity.
        if(Input.GetMouseButtonDown(0) && selectEnemys){  // Verifica se clicou no enemy: enemy1, enemy2, enemy3
            if(CardGame.gamePhase == CardGamePhase.selectSkill || CardGame.gamePhase == CardGamePhase.selectTarget){//se estiver na phase de set de nova CardCharacterSkill
                RaycastHit hit;
                if(Physics.Raycast(this.getCamera().ScreenPointToRay(Input.mousePosition), out hit, 100)){
                    if(hit.collider.gameObject.transform.tag == "Enemy1" && this.cardEntityE1 != null && !this.cardEntityE1.isDead()){
                        this.selectEnemy(1);
                        Debug.Log("E1 " + this.cardEntityE1.isDead());
                    }
                    if(hit.collider.gameObject.transform.tag == "Enemy2" && this.cardEntityE2 != null && !this.cardEntityE2.isDead()){
                        this.selectEnemy(2);
                        Debug.Log("E2 " + this.cardEntityE2.isDead());
                    }
                    if(hit.collider.gameObject.transform.tag == "Enemy3" && this.cardEntityE3 != null && !this.cardEntityE3.isDead()){
                        this.selectEnemy(3);
                        Debug.Log("E3 " + this.cardEntityE3.isDead());
                    }
                }
            }
        }

        // In selectSkill, an ally click needs a living entity that is not charging an attack and
        // not already flagged in selectSkillAlly. selectSkillPlayer follows only if the phase is
        // still selectSkill after selectAlly and the entity is not under boolNegatePlay.
        if(Input.GetMouseButtonDown(0) && selectAllies && CardGame.gamePhase == CardGamePhase.selectSkill){  // Fase onde clicou para utilizar skill, e deve selecionar aliado
            if(CardGame.gamePhase == CardGamePhase.selectSkill){
                RaycastHit hit;

                if(Physics.Raycast(this.getCamera().ScreenPointToRay(Input.mousePosition), out hit, 100)){
                    if(hit.collider.gameObject.transform.tag == "Player1" && this.cardEntityP1 != null && !this.cardEntityP1.isDead() && !this.cardEntityP1.boolChargeAttack && !selectSkillAlly1){
                        this.changePositionCards(true, false);
                        this.selectAlly(1);
                        if(CardGame.gamePhase == CardGamePhase.selectSkill && !this.cardEntityP1.boolNegatePlay){
                            this.selectSkillPlayer(1);
                        }
                    }
                    if(hit.collider.gameObject.transform.tag == "Player2" && this.cardEntityP2 != null && !this.cardEntityP2.isDead() && !this.cardEntityP2.boolChargeAttack && !selectSkillAlly2){
                        this.selectAlly(2);
                        if(CardGame.gamePhase == CardGamePhase.selectSkill && !this.cardEntityP2.boolNegatePlay){
                            this.selectSkillPlayer(2);
                        }
                    }
                    if(hit.collider.gameObject.transform.tag == "Player3" && this.cardEntityP3 != null && !this.cardEntityP3.isDead() && !this.cardEntityP3.boolChargeAttack&& !selectSkillAlly3){
                        this.changePositionCards(true, false);
                        this.selectAlly(3);
                        if(CardGame.gamePhase == CardGamePhase.selectSkill && !this.cardEntityP3.boolNegatePlay){
                            this.selectSkillPlayer(3);
                        }
                    }
                }
            }
        }else if(Input.GetMouseButtonDown(0) && selectAllies && CardGame.gamePhase == CardGamePhase.selectTarget){  // CLICOU PARA UTILIZAR SKILL, FAZENDO SELECAO ENTRE O ENEMY OU PLAYER NA PHASE TARGET
            // In selectTarget, only boolChargeAttack is checked before selectAlly. The
            // selectSkillPlayer calls here run only if gamePhase has become selectSkill by that
            // point.
            RaycastHit hit;

            if(Physics.Raycast(this.getCamera().ScreenPointToRay(Input.mousePosition), out hit, 100)){
                if(hit.collider.gameObject.transform.tag == "Player1" && !this.cardEntityP1.boolChargeAttack){
                    this.changePositionCards(true, false);
                    this.selectAlly(1);
                    if(CardGame.gamePhase == CardGamePhase.selectSkill && !this.cardEntityP1.boolNegatePlay){
                        this.selectSkillPlayer(1);
                    }
                }
                if(hit.collider.gameObject.transform.tag == "Player2" && !this.cardEntityP2.boolChargeAttack){
                    this.selectAlly(2);
                    if(CardGame.gamePhase == CardGamePhase.selectSkill && !this.cardEntityP2.boolNegatePlay){
                        this.selectSkillPlayer(2);
                    }
                }
                if(hit.collider.gameObject.transform.tag == "Player3" && !this.cardEntityP3.boolChargeAttack){
                    this.changePositionCards(true, false);
                    this.selectAlly(3);
                    if(CardGame.gamePhase == CardGamePhase.selectSkill && !this.cardEntityP3.boolNegatePlay){
                        this.selectSkillPlayer(3);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The current marks are counted before anything changes. A marked enemy is always unmarked and
    /// its arrow destroyed, regardless of the cap. An unmarked one gets an arrow only while the
    /// count is below contMaxEnemyTargets. With a cap of 1 and enemy 1 marked, clicking enemy 2
    /// does nothing, and clicking enemy 1 unmarks it.
    /// </summary>
    private bool selectEnemy(int index){
        bool started = false;
        int contSelected = 0;

        if(this.selectEnemy1){
            contSelected++;  // conta quantidade de enemys selecionados
        }

        if(this.selectEnemy2){
            contSelected++;  // conta quantidade de enemys selecionados
        }

        if(this.selectEnemy3){
            contSelected++;  // conta quantidade de enemys selecionados
        }
        
        if(index == 1){
            if(this.selectEnemy1){  // caso ja esteja selecionado, desmarcar
                // The arrow is found by its clone name under pointCreation; if it is already gone,
                // only the flag is cleared.
                Transform pnlEnemyArrow = cubeCardEnemy1.transform.Find("pointCreation").gameObject.transform.Find("pnlEnemyArrow(Clone)");     
                if(pnlEnemyArrow != null){
                    Destroy(pnlEnemyArrow.gameObject);  // remove seta
                }
                this.selectEnemy1 = false;
            }else if(contSelected < this.contMaxEnemyTargets){
                GameObject pointCreation = this.cubeCardEnemy1.transform.Find("pointCreation").gameObject;
                GameObject pnlEnemyArrow = Instantiate(pnlEnemyArrowPrefab, pointCreation.transform.position, Quaternion.identity);
                pnlEnemyArrow.transform.SetParent(pointCreation.transform, true);
                // Moves the arrow up one world unit, so it sits above the card whatever the
                // parent's rotation is.
                pnlEnemyArrow.transform.transform.Translate(0, 1, 0, Space.World);
                this.selectEnemy1 = true;
            }
        }else if(index == 2){
            if(this.selectEnemy2){  // caso ja esteja selecionado, desmarcar
                Transform pnlEnemyArrow = cubeCardEnemy2.transform.Find("pointCreation").gameObject.transform.Find("pnlEnemyArrow(Clone)");
                if(pnlEnemyArrow != null){
                    Destroy(pnlEnemyArrow.gameObject);
                }
                this.selectEnemy2 = false;
            }else if(contSelected < this.contMaxEnemyTargets){
                GameObject pointCreation = this.cubeCardEnemy2.transform.Find("pointCreation").gameObject;
                GameObject pnlEnemyArrow = Instantiate(pnlEnemyArrowPrefab, pointCreation.transform.position, Quaternion.identity);
                pnlEnemyArrow.transform.SetParent(pointCreation.transform, true);
                pnlEnemyArrow.transform.transform.Translate(0, 1, 0, Space.World);
                this.selectEnemy2 = true;
            }
        }else if(index == 3){
            if(this.selectEnemy3){  // caso ja esteja selecionado, desmarcar
                Transform pnlEnemyArrow = cubeCardEnemy3.transform.Find("pointCreation").gameObject.transform.Find("pnlEnemyArrow(Clone)");
                if(pnlEnemyArrow != null){
                    Destroy(pnlEnemyArrow.gameObject);
                }
                this.selectEnemy3 = false;
            }else if(contSelected < this.contMaxEnemyTargets){
                GameObject pointCreation = this.cubeCardEnemy3.transform.Find("pointCreation").gameObject;
                GameObject pnlEnemyArrow = Instantiate(pnlEnemyArrowPrefab, pointCreation.transform.position, Quaternion.identity);
                pnlEnemyArrow.transform.SetParent(pointCreation.transform, true);
                pnlEnemyArrow.transform.transform.Translate(0, 1, 0, Space.World);
                this.selectEnemy3 = true;
            }

            Debug.Log("Enemy 3");
        }

        return started;
    }
}
