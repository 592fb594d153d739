/*
 * Builds and runs the world-map screen. On Awake it loads the chapter list, places a clickable
 * icon for each chapter the saved progress allows, and wires the map menu buttons to the shop,
 * inventory, settings and mini-game. Clicking an icon opens a single chapter popup; its accept
 * button stores the chosen chapter and switches the game state to a cutscene or the visual-novel
 * state. The inventory, settings, card-detail and sell-confirmation panels are instantiated from
 * Resources prefabs under canvasMap and destroyed by their own close buttons. The inventory
 * methods share the card list, item list and currentMoney loaded in showInventory, so the tab
 * methods and confirmSellCard must only run after showInventory has created pnlInventory.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI children are found by name with Transform.Find, so renaming a child in a prefab or the scene
/// makes that lookup return null and the GetComponent call chained onto it throw.
/// </summary>
public class Map : MonoBehaviour
{
    int cantHeight = 720;
    int cantWidth = 1200;

    /// <summary>
    /// Chapter catalogue loaded in Awake from a ScriptableObject asset; its listChapters decides
    /// which map icons can exist.
    /// </summary>
    public ListChapters listAllChapters;
    /// <summary>
    /// Assigned in Awake, so a second Map waking in the scene would replace this reference.
    /// </summary>
    public static Map sharedInstance;

    /// <summary>
    /// Parent for the chapter icon buttons; Awake also copies its local position into
    /// vectorCreation.
    /// </summary>
    public GameObject pointCreation;
    /// <summary>
    /// Root canvas of the map. showIconChapter reads its size and scale, and every panel except the
    /// chapter popup is parented under it.
    /// </summary>
    public GameObject canvasMap;
    /// <summary>
    /// Parent of the chapter popup, so the popup is created in this object's space.
    /// </summary>
    public GameObject pointCenterCreation;
    /// <summary>
    /// Receives the map background sprite in Awake and must carry an Image component.
    /// </summary>
    public GameObject imgBackground;

    private Vector2 vectorCreation;

    /// <summary>
    /// True while a chapter popup exists. showPopupChapter ignores clicks while it is set and
    /// closePopupChapter clears it, which keeps at most one popup open.
    /// </summary>
    private bool statusPopupChapter;
    /// <summary>
    /// The open chapter popup instance, kept so closePopupChapter can destroy it.
    /// </summary>
    private GameObject objPnlLocationPrefab;
    //Prefabs
    private GameObject btnLocationPrefab;
    private GameObject pnlLocationPrefab;

    /// <summary>
    /// Holds the latest settings panel; each menuSettings call instantiates a new one and
    /// overwrites this reference.
    /// </summary>
    private GameObject pnlSettings;
    /// <summary>
    /// The current card-detail panel; showCardDetails destroys the previous one before creating
    /// another, so only one stays open.
    /// </summary>
    private GameObject pnlCardDetails;
    /// <summary>
    /// The open inventory panel. showInventory returns early while this is non-null. After Destroy,
    /// Unity's overloaded null comparison treats it as null, so the inventory can be opened again.
    /// </summary>
    private GameObject pnlInventory;

    //Cartas
    ListCards listAllCards;

    //Items
    ListItems listAllItems;

    //mi inventario
    List<string> listInventoryCards;
    /// <summary>
    /// Owned items with their quantities, loaded in showInventory and read by buttonInventoryItem;
    /// it stays null until the inventory has been opened once.
    /// </summary>
    List<SaveGameEntity.ItemData> listInventoryItems;

    /// <summary>
    /// Money shown in the inventory. It is loaded from the save in showInventory and raised locally
    /// when a card sells, so the label can update without reloading.
    /// </summary>
    int currentMoney;
    private void Awake()
    {
        sharedInstance = this;

        
        // These prefabs are loaded once and reused for every chapter icon and popup; a wrong path
        // gives null and the later Instantiate call fails.
        btnLocationPrefab = Resources.Load("prefabs/btnLocation") as GameObject;
        pnlLocationPrefab = Resources.Load("prefabs/pnlLocation") as GameObject;

        // Passing typeof(Sprite) asks Resources for the sprite sub-asset; an untyped load of a
        // sprite texture returns the Texture2D, and the cast would then yield null.
        Sprite imgMap = Resources.Load("sprites/map/campo", typeof(Sprite)) as Sprite;
        imgBackground.GetComponent<Image>().sprite = imgMap;

        listAllChapters = Resources.Load("ScriptableObject/Chapter/Lc_list_chapters") as ListChapters;
        // The saved progress value; a chapter gets an icon only when its level is at most this
        // number.
        int currentChapter = Utils.loadDataFile_6_current_chapter();
        vectorCreation = new Vector2(pointCreation.transform.localPosition.x, pointCreation.transform.localPosition.y);

        // A null or empty chapter list leaves the map without icons instead of failing in the
        // loop.
        if (listAllChapters.listChapters != null && listAllChapters.listChapters.Count > 0)
        {
            foreach (Chapter chapter in listAllChapters.listChapters)
            {
                // Example: with currentChapter 2, chapters of level 1 and 2 are shown and a level
                // 3 chapter stays hidden.
                if (currentChapter >= chapter.level)
                {
                    showIconChapter(chapter);
                }
            }
        }

        // The show and hide handlers swap visibility, so after each click exactly one of
        // btnShowMapMenu and pnlMapMenu is active.
        canvasMap.transform.Find("btnShowMapMenu").GetComponent<Button>().onClick.AddListener(() => 
        {
            canvasMap.transform.Find("btnShowMapMenu").gameObject.SetActive(false);
            canvasMap.transform.Find("pnlMapMenu").gameObject.SetActive(true);
        });

        canvasMap.transform.Find("pnlMapMenu").Find("btnHideMapMenu").GetComponent<Button>().onClick.AddListener(() => 
        {
            canvasMap.transform.Find("btnShowMapMenu").gameObject.SetActive(true);
            canvasMap.transform.Find("pnlMapMenu").gameObject.SetActive(false);
        });

        // The shop and mini-game buttons build nothing here; they only ask GameManager to switch
        // state.
        canvasMap.transform.Find("pnlMapMenu").Find("btnShop").GetComponent<Button>().onClick.AddListener(() => 
        {
            GameManager.sharedInstance.changeGameState(GameState.inShop);
        });

        // The inventory and settings are built by this class as overlay panels on canvasMap.
        canvasMap.transform.Find("pnlMapMenu").Find("btnInventory").GetComponent<Button>().onClick.AddListener(() => 
        {
            showInventory();
        });

        canvasMap.transform.Find("pnlMapMenu").Find("btnConfig").GetComponent<Button>().onClick.AddListener(() => 
        {
            menuSettings();
        });

        canvasMap.transform.Find("pnlMapMenu").Find("btnMinijuego").GetComponent<Button>().onClick.AddListener(() => 
        {
            GameManager.sharedInstance.changeGameState(GameState.inMiniGame3);
        });
    }

    /// <summary>
    /// Places a button for one chapter, positioned as a percentage of the canvas size, labels it,
    /// and makes it open the chapter popup.
    /// </summary>
    private void showIconChapter(Chapter chapter)
    {
        // The chapter's own data load runs before any of its fields are read, both here and later
        // in the popup.
        chapter.loadChapterData();

        RectTransform mapCanvasRT = canvasMap.transform.GetComponent<RectTransform>();
        // Size times scale gives the rendered canvas size. For example, a sizeDelta width of 1200
        // at localScale 0.5 gives 600.
        float currentMapCanvasWidth = mapCanvasRT.sizeDelta.x * mapCanvasRT.localScale.x;
        float currentMapCanvasHeight = mapCanvasRT.sizeDelta.y * mapCanvasRT.localScale.y;

        Debug.Log("anchudra " + currentMapCanvasWidth);
        Debug.Log("anchudra " + currentMapCanvasHeight);

        // positionX and positionY are divided by 100 and multiplied by the rendered size, so they
        // act as percentages measured from the world origin; z is left at 0.
        Vector3 vect = new Vector3(((chapter.positionX / 100) * currentMapCanvasWidth), ((chapter.positionY / 100) * currentMapCanvasHeight));

        GameObject btnLocation = Instantiate(btnLocationPrefab, vect, Quaternion.identity);
        // SetParent with one argument keeps the world position, so the icon stays at vect and is
        // not shifted by pointCreation's own offset.
        btnLocation.transform.SetParent(pointCreation.transform);

        btnLocation.GetComponent<Transform>().Find("txtLocation").gameObject.GetComponent<Text>().text = chapter.title;
        btnLocation.GetComponent<Transform>().Find("imgLocation").gameObject.GetComponent<Image>().sprite = chapter.iconMap;

        // The lambda captures this method's chapter parameter, so each icon opens the popup for
        // its own chapter.
        btnLocation.GetComponent<Button>().onClick.AddListener(() => 
        {
            showPopupChapter(chapter);
        });
    }

    /// <summary>
    /// Builds the detail popup for a chapter and wires its accept and cancel buttons; it does
    /// nothing while another popup is open.
    /// </summary>
    private void showPopupChapter(Chapter chapter)
    {
        Debug.Log(chapter);
        Debug.Log("Dev Code " + chapter.code);
        if (!statusPopupChapter)
        {
            Debug.Log("Seleccion " + chapter.title);
            // Instantiate with a parent puts the popup directly in pointCenterCreation's space,
            // unlike the canvas panels, which are parented after creation.
            objPnlLocationPrefab = Instantiate(pnlLocationPrefab, pointCenterCreation.transform);

            objPnlLocationPrefab.GetComponent<Transform>().Find("txtChapter").gameObject.GetComponent<Text>().text = chapter.title;
            objPnlLocationPrefab.GetComponent<Transform>().Find("imgLocation").gameObject.GetComponent<Image>().sprite = chapter.background;
            objPnlLocationPrefab.GetComponent<Transform>().Find("txtLocation").gameObject.GetComponent<Text>().text = chapter.location;
            objPnlLocationPrefab.GetComponent<Transform>().Find("txtLevel").gameObject.GetComponent<Text>().text = "Level " + chapter.level;
            objPnlLocationPrefab.GetComponent<Transform>().Find("txtDescription").gameObject.GetComponent<Text>().text = chapter.description;
            objPnlLocationPrefab.GetComponent<Transform>().Find("txtCharacters").gameObject.GetComponent<Text>().text = chapter.characters;
            
            //mostrar estrellas
            if (chapter.completionRate > 0)
            {
                // Stars are only switched on here, so any star above the rate keeps its prefab
                // state. For example, a rate of 3 activates star1 to star3, and values outside 1
                // to 5 activate none.
                Transform pnlStars = objPnlLocationPrefab.GetComponent<Transform>().Find("pnlStars");

                if (chapter.completionRate == 1)
                {
                    pnlStars.Find("star1").GetComponent<Transform>().gameObject.SetActive(true);
                }
                else if (chapter.completionRate == 2)
                {
                    pnlStars.Find("star1").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star2").GetComponent<Transform>().gameObject.SetActive(true);
                }
                else if (chapter.completionRate == 3)
                {
                    pnlStars.Find("star1").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star2").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star3").GetComponent<Transform>().gameObject.SetActive(true);
                }
                else if (chapter.completionRate == 4)
                {
                    pnlStars.Find("star1").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star2").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star3").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star4").GetComponent<Transform>().gameObject.SetActive(true);
                }
                else if (chapter.completionRate == 5)
                {
                    pnlStars.Find("star1").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star2").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star3").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star4").GetComponent<Transform>().gameObject.SetActive(true);
                    pnlStars.Find("star5").GetComponent<Transform>().gameObject.SetActive(true);
                }
            }

            // Listeners are added to a fresh instance each time, so they never pile up across
            // popups.
            objPnlLocationPrefab.GetComponent<Transform>().Find("btnCancel").gameObject.GetComponent<Button>().onClick.AddListener(() => 
            {
                closePopupChapter();
            });

            objPnlLocationPrefab.GetComponent<Transform>().Find("btnAccept").gameObject.GetComponent<Button>().onClick.AddListener(() => 
            {
                acceptPopupChapter(chapter);
            });

            // The flag is set only after the popup is fully built; from then on, icon clicks are
            // ignored until the popup is closed.
            statusPopupChapter = true;
        }
    }

    private void closePopupChapter()
    {
        // Destroying the instance also removes the listeners added to its buttons.
        Destroy(objPnlLocationPrefab);
        // Cleared so the next icon click can open a popup again.
        statusPopupChapter = false;
        Debug.Log("Cerrar");
    }

    /// <summary>
    /// Records the chosen chapter and requests the next game state; a chapter with a cutscene plays
    /// it only the first time it is accepted.
    /// </summary>
    private void acceptPopupChapter(Chapter chapter)
    {
        // The chapter code is saved under the key currentChapter before any state change is
        // requested.
        Utils.saveDataCode("currentChapter", chapter.code);

        // Looks up the chapter's data by its code with "Data" appended; a null cutscene sends the
        // player straight to the visual-novel state.
        if (Utils.getChapter(chapter.code + "Data").getCutscene() != null)
        {
            // Completion record for this chapter; its boolCutscene field holds the string "1" once
            // the cutscene has been started.
            SaveGameEntity.ChapterData cd = Utils.loadDataFile_5_completion(chapter.code);

            // The null check comes first, so a record without the flag counts as not yet seen.
            if (cd.boolCutscene != null && cd.boolCutscene.Equals("1"))
            {
                GameManager.sharedInstance.changeGameState(GameState.inGameVn);
            }
            else
            {
                // The code is set before saving so the stored record carries this chapter's code,
                // whatever the loaded one held.
                cd.code = chapter.code;
                cd.boolCutscene = "1";

                // The flag is saved before entering the cutscene, so accepting this chapter again
                // later goes straight to the visual-novel state.
                Utils.saveDataFile(SaveGameConstants.SAVE_GAME_5_COMPLETION, chapter.code, cd, 0);
                GameManager.sharedInstance.changeGameState(GameState.inCutscene);
            }
        }
        else
        {
            GameManager.sharedInstance.changeGameState(GameState.inGameVn);
        }

        Debug.Log("Aceptar");
    }

    /// <summary>
    /// Shows a message panel on the map canvas; clicking the panel's own Button destroys it.
    /// </summary>
    private void messageBuyCard(string message)
    {
        GameObject PrefabMessage = Resources.Load("prefabs/Shop/pnlMessage") as GameObject;
        GameObject pnlMessageBuyCard = Instantiate(PrefabMessage, canvasMap.transform.position, Quaternion.identity);
        // worldPositionStays true keeps the panel at the canvas position; Unity then alters the
        // local scale to preserve world size under the scaled canvas, which the next line resets.
        pnlMessageBuyCard.transform.SetParent(canvasMap.transform, true);
        pnlMessageBuyCard.transform.localScale = new Vector3(1, 1, 1);
        pnlMessageBuyCard.transform.Find("lblDetails").GetComponent<Text>().text = message;

        pnlMessageBuyCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlMessageBuyCard.gameObject);
        });
    }

    //funciones de menu
    //1er metodo, boton del pnlMapMenu
    public void menuSettings()
    {
        // Reads the saved volume and speed strings, sets the scrollbars without firing their
        // events, and then saves every later change immediately.
        GameObject PrefabSettings = Resources.Load("prefabs/pnlSettings") as GameObject;
        pnlSettings = Instantiate(PrefabSettings, canvasMap.transform.position, Quaternion.identity);
        pnlSettings.transform.SetParent(canvasMap.transform, true);
        // Reset to 1 because parenting with world position kept changed the local scale to match
        // the canvas scale.
        pnlSettings.transform.localScale = new Vector3(1, 1, 1);

        //Closse pnlSettings
        pnlSettings.GetComponent<Transform>().Find("btnExitSettings").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlSettings);
        });

        Scrollbar scbMusic;
        Scrollbar scbSfx;
        Scrollbar scbGameSpeed;

        //Prefources music saved values
        scbMusic = pnlSettings.GetComponent<Transform>().Find("scbMusic").GetComponent<Scrollbar>();
        // Volumes are stored as percentage strings from 0 to 100; a missing key leaves the
        // scrollbar at its prefab value and the label unchanged.
        string savedMusicValue = Utils.getSaveDataCode("config_music_volume");

        if (savedMusicValue != null)
        {
            int savedMusicValueInt = int.Parse(savedMusicValue);
            // Example: a saved "75" becomes 0.75. SetValueWithoutNotify keeps this load from
            // triggering the save listener added below.
            scbMusic.SetValueWithoutNotify(savedMusicValueInt / 100f); //Scrollbar value is between 0 and 1
            pnlSettings.GetComponent<Transform>().Find("lblMusicValue").GetComponent<Text>().text = savedMusicValue;
        }
        scbMusic.onValueChanged.AddListener(delegate (float value) //If scrollbar change
        {
            // Example: a scrollbar value of 0.756 rounds to 76, which is both shown and saved as
            // "76".
            int percentageValue = Mathf.RoundToInt(value * 100); //Round scrollbar value to percentage (this value is between 0 and 100)
            pnlSettings.GetComponent<Transform>().Find("lblMusicValue").GetComponent<Text>().text = percentageValue.ToString(); //Round scrollbar value to percentage (this value is between 0 and 100) and set to text label

            Utils.saveDataCode("config_music_volume", percentageValue.ToString()); //Save percentage value
        });

        //Sound fx setting saved values
        scbSfx = pnlSettings.GetComponent<Transform>().Find("scbSfx").GetComponent<Scrollbar>();
        // Uses the same percentage scheme as music, under its own key and label.
        string savedSfxValue = Utils.getSaveDataCode("config_sfx_volume");

        if (savedSfxValue != null)
        {
            int savedSfxValueInt = int.Parse(savedSfxValue);
            scbSfx.SetValueWithoutNotify(savedSfxValueInt / 100f); //Scrollbar value is between 0 and 1
            pnlSettings.GetComponent<Transform>().Find("lblSfxValue").GetComponent<Text>().text = savedSfxValue;
        }
        scbSfx.onValueChanged.AddListener(delegate (float value) //If scrollbar change
        {
            int percentageValue = Mathf.RoundToInt(value * 100); //Round scrollbar value to percentage (this value is between 0 and 100)
            pnlSettings.GetComponent<Transform>().Find("lblSfxValue").GetComponent<Text>().text = percentageValue.ToString(); //Round scrollbar value to percentage (this value is between 0 and 100) and set to text label

            Utils.saveDataCode("config_sfx_volume", percentageValue.ToString()); //Save percentage value
        });

        //game Speed setting saved values
        scbGameSpeed = pnlSettings.GetComponent<Transform>().Find("scbGameSpeed").GetComponent<Scrollbar>();
        // Speed is saved as the string normal or fast; any other saved string leaves the scrollbar
        // and label as the prefab sets them.
        string savedGameSpeed = Utils.getSaveDataCode("config_game_speed");

        if (savedGameSpeed != null)
        {
            if (savedGameSpeed.Equals("normal"))
            {
                // Normal maps to scrollbar position 0 and fast to 1, matching the test in the
                // listener below.
                scbGameSpeed.SetValueWithoutNotify(0); //Scrollbar value is between 0 and 1
                pnlSettings.GetComponent<Transform>().Find("lblGameSpeedValue").GetComponent<Text>().text = "Normal";
            }
            else if (savedGameSpeed.Equals("fast"))
            {
            scbGameSpeed.SetValueWithoutNotify(1); //Scrollbar value is between 0 and 1
                pnlSettings.GetComponent<Transform>().Find("lblGameSpeedValue").GetComponent<Text>().text = "Fast";
            }
        }

        scbGameSpeed.onValueChanged.AddListener(delegate (float value) //If scrollbar change
        {
            // Only an exact 0 counts as normal; any other position, even 0.1, saves fast.
            if (value == 0)
            {
                pnlSettings.GetComponent<Transform>().Find("lblGameSpeedValue").GetComponent<Text>().text = "Normal";
                Utils.saveDataCode("config_game_speed", "normal");
            }
            else
            {
                pnlSettings.GetComponent<Transform>().Find("lblGameSpeedValue").GetComponent<Text>().text = "Fast";
                Utils.saveDataCode("config_game_speed", "fast");
            }
        });

        // Hidden because the panel is opened from the map itself, so only the return-to-menu
        // action is offered.
        pnlSettings.GetComponent<Transform>().Find("imgReturnMap").gameObject.SetActive(false);

        //Button Menu
        pnlSettings.transform.Find("imgReturnMenu").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Requests the menu state; this handler does not destroy the settings panel itself.
            GameManager.sharedInstance.changeGameState(GameState.menu);
        });
    }

    /// <summary>
    /// Opens the inventory once: loads money, cards and items from the save, fills the stock list
    /// with card rows, and wires the tab and close buttons.
    /// </summary>
    private void showInventory()
    {
        // Prevents stacking a second inventory while one is open; the close button's Destroy lets
        // this check pass again.
        if (pnlInventory != null)
        {
            return;
        }

        // Loaded before building so the money label and any later sale start from the saved
        // amount.
        currentMoney = Utils.loadDataFile_1_money();
        GameObject openInventory = Resources.Load("prefabs/Inventory/pnlInventory") as GameObject;
        GameObject inventoryCardElement = Resources.Load("prefabs/Inventory/pnlInventoryCard") as GameObject;
        pnlInventory = Instantiate(openInventory, canvasMap.transform.position, Quaternion.identity);
        pnlInventory.transform.SetParent(canvasMap.transform);
        pnlInventory.transform.localScale = new Vector3(1, 1, 1);

        // The row container sits at pnlStock/listStockViewport/listStockContent; both tab methods
        // look up the same path.
        GameObject panelStock = pnlInventory.GetComponent<Transform>().Find("pnlStock").gameObject.GetComponent<Transform>().Find("listStockViewport").gameObject.GetComponent<Transform>().Find("listStockContent").gameObject;

        pnlInventory.GetComponent<Transform>().Find("lblMoney").GetComponent<Text>().text = "$" + currentMoney;

        // The catalogues are kept in fields so the tab methods and confirmSellCard can resolve
        // codes without loading them again.
        listAllCards = Resources.Load("ScriptableObject/Card/lc_listGameCards") as ListCards;
        listAllItems = Resources.Load("ScriptableObject/Item/Lc_list_items") as ListItems;

        //cargar datos aqui
        listInventoryCards = Utils.loadDataFile_2_cards();
        // Both lists stay cached for the life of the panel; the tab methods redraw from them
        // instead of reading the save again.
        listInventoryItems = Utils.loadDataFile_3_items();

        //foreath para limpiar la lista
        foreach (Transform listInventoryRow in panelStock.transform)
        {
            // Destroy is deferred to the end of the frame, so removing children while iterating
            // the transform does not disturb the loop; the old rows still exist until then.
            Destroy(listInventoryRow.gameObject);
        }

        //carga mi lista inventario
        for (int i = 0; i < listInventoryCards.Count; i++)
        {
            //pregunta si existe la carta data
            Card cardInventory = listAllCards.getCardCode(listInventoryCards[i]);

            //no importa si existe la carta actual en backup, cargue la carta desde su codigo
            if (cardInventory != null)
            {
                //crea nuevo UI
                GameObject inventoryCardPrefab = Instantiate(inventoryCardElement, panelStock.transform.position, Quaternion.identity);
                // worldPositionStays false places the row in the container's local space rather
                // than at the world spawn position.
                inventoryCardPrefab.transform.SetParent(panelStock.transform, false);
                inventoryCardPrefab.transform.localScale = new Vector3(1, 1, 1);

                inventoryCardPrefab.GetComponent<Transform>().Find("txtCardName").gameObject.GetComponent<Text>().text = cardInventory.name;
                // Rarity is shown as a plain number; a card code missing from the catalogue gets
                // no row at all.
                inventoryCardPrefab.GetComponent<Transform>().Find("txtCardStars").gameObject.GetComponent<Text>().text = "" + cardInventory.rarity;
                inventoryCardPrefab.GetComponent<Transform>().Find("imgCardAtt").gameObject.GetComponent<Image>().sprite = cardInventory.cardAttribute.spriteBase;

                // cardInventory is declared inside the loop, so each lambda captures its own card;
                // capturing i instead would give every lambda the loop's final value.
                inventoryCardPrefab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    selectInventoryCard(cardInventory);
                });
            }
        }

        //Close Inventory
        pnlInventory.GetComponent<Transform>().Find("btnClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            // After Destroy, pnlInventory compares equal to null, which reopens the path past the
            // guard at the top.
            Destroy(pnlInventory.gameObject);
        });

        // The Characters and Items tabs redraw the same stock container, and both rely on the
        // lists loaded above.
        pnlInventory.GetComponent<Transform>().Find("btnCharacters").GetComponent<Button>().onClick.AddListener(() =>
        {
            buttonInventoryCard();
        });

        pnlInventory.GetComponent<Transform>().Find("btnItems").GetComponent<Button>().onClick.AddListener(() =>
        {
            buttonInventoryItem();
        });
    }

    /// <summary>
    /// Items tab: hides both detail panels, clears the stock container, and adds one row for each
    /// owned item found in the item catalogue.
    /// </summary>
    private void buttonInventoryItem()
    {
        // Hiding the detail panels stops a previously selected card or item from showing beside
        // the new list.
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").gameObject.SetActive(false);
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").gameObject.SetActive(false);

        GameObject panelStock = pnlInventory.GetComponent<Transform>().Find("pnlStock").gameObject.GetComponent<Transform>().Find("listStockViewport").gameObject.GetComponent<Transform>().Find("listStockContent").gameObject;
        GameObject inventoryItemElement = Resources.Load("prefabs/Inventory/pnlInventoryItem") as GameObject;

        //foreath para limpiar la lista
        foreach (Transform listInventoryRow in panelStock.transform)
        {
            Destroy(listInventoryRow.gameObject);
        }

        // Precondition: showInventory must have run, because it is the only place
        // listInventoryItems is assigned.
        for (int i = 0; i < listInventoryItems.Count; i++)
        {
            //buscar info por codigo
            Item itemInventory = listAllItems.getItemCode(listInventoryItems[i].code);

            if (itemInventory != null)
            {
                // Copied into a loop-local so the click handler keeps this row's quantity.
                int currentQuantity = listInventoryItems[i].quantity;

                //crea nuevo UI
                GameObject inventoryItemPrefab = Instantiate(inventoryItemElement, panelStock.transform.position, Quaternion.identity);
                inventoryItemPrefab.transform.SetParent(panelStock.transform, false);
                inventoryItemPrefab.transform.localScale = new Vector3(1, 1, 1);

                inventoryItemPrefab.GetComponent<Transform>().Find("txtItemName").gameObject.GetComponent<Text>().text = itemInventory.name;
                inventoryItemPrefab.GetComponent<Transform>().Find("imgItem").gameObject.GetComponent<Image>().sprite = itemInventory.sprite;
                // For example, a quantity of 3 is shown as " x 3".
                inventoryItemPrefab.GetComponent<Transform>().Find("txtItemQuantity").gameObject.GetComponent<Text>().text = " x " + currentQuantity;

                string itemTypeName = "";
                // A type outside the three listed cases leaves the label empty.
                switch (itemInventory.type)
                {
                    case ItemType.CONSUMABLE:
                        itemTypeName = "Consumable";
                        break;

                    case ItemType.IMPORTANT:
                        itemTypeName = "Important";
                        break;

                    case ItemType.MISSION:
                        itemTypeName = "Mission";
                        break;
                }

                inventoryItemPrefab.GetComponent<Transform>().Find("txtItemType").gameObject.GetComponent<Text>().text = itemTypeName;

                inventoryItemPrefab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    selectInventoryItem(itemInventory, currentQuantity);
                });
            }
        }
    }

    /// <summary>
    /// Characters tab: repeats the card-list build from showInventory but uses the cached
    /// listInventoryCards, so it reflects cards removed by confirmSellCard without reloading the
    /// save.
    /// </summary>
    private void buttonInventoryCard()
    {
        // Hiding the detail panels here also clears the sold card's details after a sale, since
        // confirmSellCard calls this method.
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").gameObject.SetActive(false);
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").gameObject.SetActive(false);

        GameObject inventoryCardElement = Resources.Load("prefabs/Inventory/pnlInventoryCard") as GameObject;
        GameObject panelStock = pnlInventory.GetComponent<Transform>().Find("pnlStock").gameObject.GetComponent<Transform>().Find("listStockViewport").gameObject.GetComponent<Transform>().Find("listStockContent").gameObject;

        //foreath para limpiar la lista
        foreach (Transform listInventoryRow in panelStock.transform)
        {
            // Deferred destroy, as in showInventory; the new rows are added in the same frame
            // before the old ones disappear.
            Destroy(listInventoryRow.gameObject);
        }

        //carga mi lista inventario
        for (int i = 0; i < listInventoryCards.Count; i++)
        {
            //pregunta si existe la carta data
            Card cardInventory = listAllCards.getCardCode(listInventoryCards[i]);

            //no importa si existe la carta actual en backup, cargue la carta desde su codigo
            if (cardInventory != null)
            {
                //crea nuevo UI
                GameObject inventoryCardPrefab = Instantiate(inventoryCardElement, panelStock.transform.position, Quaternion.identity);
                // Local-space parenting, as in showInventory.
                inventoryCardPrefab.transform.SetParent(panelStock.transform, false);
                inventoryCardPrefab.transform.localScale = new Vector3(1, 1, 1);

                inventoryCardPrefab.GetComponent<Transform>().Find("txtCardName").gameObject.GetComponent<Text>().text = cardInventory.name;
                inventoryCardPrefab.GetComponent<Transform>().Find("txtCardStars").gameObject.GetComponent<Text>().text = "" + cardInventory.rarity;
                inventoryCardPrefab.GetComponent<Transform>().Find("imgCardAtt").gameObject.GetComponent<Image>().sprite = cardInventory.cardAttribute.spriteBase;

                inventoryCardPrefab.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // Captures the per-iteration cardInventory, so each row selects its own card.
                    selectInventoryCard(cardInventory);
                });
            }
        }
    }

    /// <summary>
    /// Fills the pnlCurrentCharacter detail panel for one card and rebinds its action buttons to
    /// that card.
    /// </summary>
    private void selectInventoryCard(Card card)
    {
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").gameObject.SetActive(true);
        //llenar datos de la card
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("txtName").GetComponent<Text>().text = card.name;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("imgBg").GetComponent<Image>().sprite = card.spritePortrait;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("txtNumber").GetComponent<Text>().text = card.code;

        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("imgBg").GetComponent<Image>().sprite = card.spritePortrait;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("txtAttack").GetComponent<Text>().text = "" + card.attack;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("txtLife").GetComponent<Text>().text = "" + card.life;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("imgType").GetComponent<Image>().sprite = card.cardAttribute.spriteBase;
        // Half the price with integer division: a price of 15 shows $7, and a price of 0 or below
        // shows $0.
        var sellPrice = card.price > 0 ? card.price / 2 : 0;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("txtSell").GetComponent<Text>().text = "$"+sellPrice;

        //botones
        //config
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("btnConfig").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("btnConfig").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Button Config");
        });

        //upgrade
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("btnUpgrade").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("btnUpgrade").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Button Upgrade");
        });

        //sell
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("btnSell").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").Find("btnSell").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Button Vender");
            // Selling goes through a confirmation dialog; the card list and money change only
            // after it is confirmed.
            confirmSellCard(card);
        });

        //Details
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").GetComponent<Transform>().Find("btnDetails").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentCharacter").GetComponent<Transform>().Find("btnDetails").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Details open in a separate panel on canvasMap, replacing any details panel that is
            // already open.
            showCardDetails(card);
        });
    }

    /// <summary>
    /// Fills the pnlCurrentItem panel for one item with its sprite, its name with the quantity, and
    /// its description, then rebinds its buttons.
    /// </summary>
    private void selectInventoryItem(Item item, int quantity)
    {
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").gameObject.SetActive(true);

        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("imgBg").GetComponent<Image>().sprite = item.sprite;
        // Example: a quantity of 2 appends " x 2" to the item name.
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("txtName").GetComponent<Text>().text = item.name + " x " + quantity;
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("txtDescription").GetComponent<Text>().text = item.description;

        // Each listed type hides Use, Sold and Delete; a type outside these cases leaves the
        // buttons as they were.
        switch(item.type)
        {
            case ItemType.CONSUMABLE:

                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnUse").gameObject.SetActive(false);
                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnSold").gameObject.SetActive(false);
                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnDelete").gameObject.SetActive(false);

                break;

            case ItemType.IMPORTANT:

                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnUse").gameObject.SetActive(false);
                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnSold").gameObject.SetActive(false);
                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnDelete").gameObject.SetActive(false);

                break;

            case ItemType.MISSION:

                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnUse").gameObject.SetActive(false);
                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnSold").gameObject.SetActive(false);
                pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnDelete").gameObject.SetActive(false);

                break;
        }

        // Listeners are cleared before adding for the same reuse reason as in selectInventoryCard;
        // these handlers only log.
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnUse").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnUse").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Button Usar");
        });

        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnSold").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnSold").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Button Vender");
        });

        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnDelete").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlInventory.GetComponent<Transform>().Find("pnlCurrentItem").Find("btnDelete").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("Button Eliminar");
        });
    }

    /// <summary>
    /// Builds a card-detail panel with attribute, description, weight, star and skill sections,
    /// plus tab buttons that switch between the three sub-panels.
    /// </summary>
    private void showCardDetails(Card card)
    {
        // Any earlier details panel is removed first, so only one is on the canvas.
        if (pnlCardDetails != null)
        {
            Destroy(pnlCardDetails.gameObject);
        }

        GameObject pnlCardDetailsPrefab = Resources.Load("prefabs/CardGame/pnlCardDetails") as GameObject;

        pnlCardDetails = Instantiate(pnlCardDetailsPrefab, canvasMap.transform.position, Quaternion.identity);
        pnlCardDetails.transform.SetParent(canvasMap.transform);
        // The scale is reset after parenting for the same reason as the other canvas panels.
        pnlCardDetails.transform.localScale = new Vector3(1, 1, 1);

        //obtener lista de skills
        GameObject panelStock = pnlCardDetails.GetComponent<Transform>().Find("pnlSkills").gameObject.GetComponent<Transform>().Find("pnlSkillsViewport").gameObject.GetComponent<Transform>().Find("pnlSkillsContent").gameObject;

        pnlCardDetails.GetComponent<Transform>().Find("lblCardName").gameObject.GetComponent<Text>().text = card.name;
        pnlCardDetails.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = "" + card.code;

        pnlCardDetails.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = card.spritePortrait;
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("txtAttack").gameObject.GetComponent<Text>().text = "" + card.attack;
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("txtLife").gameObject.GetComponent<Text>().text = "" + card.life;
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("imgIconAtt").gameObject.GetComponent<Image>().sprite = card.cardAttribute.spriteBase;
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("lblAtt").gameObject.GetComponent<Text>().text = card.cardAttribute.name;
        
        pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("lblDescription").gameObject.GetComponent<Text>().text = card.description;
        pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("lblNumber").gameObject.GetComponent<Text>().text = card.code;
        pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("lblCode").gameObject.GetComponent<Text>().text = card.codeClaim;

        //mostrar pesos
        for (int i = 1; i <= card.weight; i++)
        {
            // Weight boxes are named from pnlWeight1 upward. A weight of 3 activates pnlWeight1 to
            // pnlWeight3 and a weight of 0 activates none; a weight above the boxes in the prefab
            // makes Find return null and the gameObject access throw.
            pnlCardDetails.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight"+i).gameObject.SetActive(true);
        }

        // A rarity from 1 to 5 turns on that many stars inside pnlDes; any other value turns on
        // none.
        int cardStars = card.rarity;

        //estrellas
        switch (cardStars)
        {
            case 1:

                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star1").gameObject.SetActive(true);

                break;

            case 2:

                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star1").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star2").gameObject.SetActive(true);

                break;

            case 3:

                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star1").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star2").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star3").gameObject.SetActive(true);

                break;

            case 4:

                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star1").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star2").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star3").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star4").gameObject.SetActive(true);

                break;

            case 5:

                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star1").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star2").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star3").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star4").gameObject.SetActive(true);
                pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("star5").gameObject.SetActive(true);

                break;
        }

        GameObject inventoryCardElement = Resources.Load("prefabs/CardGame/pnlSkill") as GameObject;

        // One row is added per skill, in list order; an empty skill list leaves the section empty.
        for (int i = 0; i < card.cardSkills.Count; i++)
        {
            if (card.cardSkills.Count > i)
            {
                //crea nuevo UI
                GameObject inventoryElementPrefab = Instantiate(inventoryCardElement, panelStock.transform.position, Quaternion.identity);
                inventoryElementPrefab.transform.SetParent(panelStock.transform, false);
                inventoryElementPrefab.transform.localScale = new Vector3(1, 1, 1);

                inventoryElementPrefab.GetComponent<Transform>().Find("txtSkillName").gameObject.GetComponent<Text>().text = card.cardSkills[i].name;
                inventoryElementPrefab.GetComponent<Transform>().Find("txtSkillDamage").gameObject.GetComponent<Text>().text = "" + card.cardSkills[i].damage;
                inventoryElementPrefab.GetComponent<Transform>().Find("txtSkillHeal").gameObject.GetComponent<Text>().text = "" + card.cardSkills[i].heal;
                // The ally flag is shown as Si or No.
                inventoryElementPrefab.GetComponent<Transform>().Find("txtAlly").gameObject.GetComponent<Text>().text = card.cardSkills[i].ally ? "Si" : "No";
                inventoryElementPrefab.GetComponent<Transform>().Find("txtObjs").gameObject.GetComponent<Text>().text = "" + card.cardSkills[i].targets;
                inventoryElementPrefab.GetComponent<Transform>().Find("txtEnergy").gameObject.GetComponent<Text>().text = "" + card.cardSkills[i].energy;
                inventoryElementPrefab.GetComponent<Transform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text = "" + card.cardSkills[i].description;
                // The skill's attribute code is resolved through GameManager to get its icon
                // sprite.
                CardAttribute typeAttribute = GameManager.sharedInstance.getAttribute(card.cardSkills[i].attributeCode);
                inventoryElementPrefab.GetComponent<Transform>().Find("spriteSkillType").gameObject.GetComponent<Image>().sprite = typeAttribute.spriteBase;
            }
        }

        //nav
        pnlCardDetails.GetComponent<Transform>().Find("btnAtt").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Each tab shows its own sub-panel and hides the other two, so exactly one section is
            // visible after a click.
            pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").gameObject.SetActive(true);
            pnlCardDetails.GetComponent<Transform>().Find("pnlDes").gameObject.SetActive(false);
            pnlCardDetails.GetComponent<Transform>().Find("pnlSkills").gameObject.SetActive(false);
        });

        pnlCardDetails.GetComponent<Transform>().Find("btnDes").GetComponent<Button>().onClick.AddListener(() =>
        {
            pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").gameObject.SetActive(false);
            pnlCardDetails.GetComponent<Transform>().Find("pnlDes").gameObject.SetActive(true);
            pnlCardDetails.GetComponent<Transform>().Find("pnlSkills").gameObject.SetActive(false);
        });

        pnlCardDetails.GetComponent<Transform>().Find("btnSkill").GetComponent<Button>().onClick.AddListener(() =>
        {
            pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").gameObject.SetActive(false);
            pnlCardDetails.GetComponent<Transform>().Find("pnlDes").gameObject.SetActive(false);
            pnlCardDetails.GetComponent<Transform>().Find("pnlSkills").gameObject.SetActive(true);
        });

        pnlCardDetails.GetComponent<Transform>().Find("btnClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            // After this, pnlCardDetails refers to a destroyed object, which the null check at the
            // top of the method treats as null.
            Destroy(pnlCardDetails);
        });
    }

    /// <summary>
    /// Asks for confirmation before selling a card. On yes, it removes the card from the cached
    /// list and the save, credits half its price, and refreshes the list and money label.
    /// </summary>
    private void confirmSellCard(Card card)
    {
        GameObject confirmMessage = Resources.Load("prefabs/Inventory/pnlConfirmMessage") as GameObject;
        GameObject pnlConfirmDeleteData = Instantiate(confirmMessage, canvasMap.transform.position, Quaternion.identity);
        pnlConfirmDeleteData.transform.SetParent(canvasMap.transform, true);
        pnlConfirmDeleteData.transform.localScale = new Vector3(1, 1, 1);

        // The prompt shows half the price with integer division; for example, a price of 15 shows
        // $7.
        pnlConfirmDeleteData.transform.Find("lblHeader").GetComponent<Text>().text = "Vender '" + card.name + "' por $" + card.price / 2 + " ?";

        pnlConfirmDeleteData.transform.Find("btnYes").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Proceeds only if the code is still in the cached list, so confirming a card that is
            // already gone changes nothing.
            if (listInventoryCards.Contains(card.code))
            {
                // List.Remove drops only the first matching code, so if a card appears twice, one
                // copy stays.
                listInventoryCards.Remove(card.code);
                // The cached list is edited directly because buttonInventoryCard redraws from it,
                // not from the save; the save call receives the card code with -1.
                Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, card.code, null, -1);

                // A card priced at 0 or below sells for nothing, and no money is saved.
                if (card.price > 0)
                {
                    int soldPrice = card.price / 2;
                    // The local total is updated for the label, while the save call receives only
                    // the sold amount as a string.
                    currentMoney += soldPrice;
                    Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "" + soldPrice, null, 0);
                }
            }

            // Closes the dialog, then redraws the card list and money label from the cached state.
            Destroy(pnlConfirmDeleteData.gameObject);
            buttonInventoryCard();
            pnlInventory.GetComponent<Transform>().Find("lblMoney").GetComponent<Text>().text = "$" + currentMoney;
        });

        pnlConfirmDeleteData.transform.Find("btnNo").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmDeleteData.gameObject);
        });
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
