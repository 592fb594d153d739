/*
 * Runs the shop screen inside cnvShop. It shows saved money, greets the player, answers typed text
 * from a keyword table, grants items or cards for typed codes, and sells the cards listed for the
 * saved chapter. Start loads money and owned card codes through Utils, wires the canvas buttons
 * and fills the lookup tables. In shopBuy, clicking a card calls selectCardBuyCard; its buy button
 * opens confirmBuyCard, which deducts the price and records the card in memory and in the save.
 * currentMoney, currentListCards and pnlBuyCard are the state these steps share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Shop : MonoBehaviour
{

    /// <summary>
    /// Codes of owned cards, loaded in Start and appended on each purchase; selectCardBuyCard and
    /// confirmBuyCard read it to refuse buying a code twice.
    /// </summary>
    private List<string> currentListCards = new List<string>();
    
    /// <summary>
    /// Mirrors whether txtInput is shown; it starts false, so the first click on btnInteractuar
    /// shows the field and the next hides it.
    /// </summary>
    bool visibleInputText = false;

    //bonus conversation interaction
    Dictionary<string, string> entityConversation = new Dictionary<string, string>();
    //bonus items of mechanic_002
    Dictionary<string, string> listSItem = new Dictionary<string, string>();
    //bonus cards
    Dictionary<string, string> listSCharacter = new Dictionary<string, string>();

    // Canvas
    public GameObject cnvShop;


    /// <summary>
    /// Loaded from Resources in shopBuy and null until then; only shopBuy reads it.
    /// </summary>
    private ListSaleInventory listAllSaleInventory = null;
    /// <summary>
    /// Card catalogue, null until shopBuy or a matching character code in interactShopKeeper loads
    /// it; showGetCharacter and the buy panel look cards up here.
    /// </summary>
    private ListCards listAllCards = null;

    /// <summary>
    /// In-memory copy of the saved money, set in Start, reloaded in shopBuy and lowered in
    /// confirmBuyCard; price checks compare against this value rather than re-reading the save.
    /// </summary>
    int currentMoney = 0;
    /// <summary>
    /// Buy panel created by shopBuy; the select, deselect and confirm steps write into its
    /// children, so it must exist before they run.
    /// </summary>
    GameObject pnlBuyCard = null;

    /// <summary>
    /// Holds the two items built in Start; showGetItem can grant only items found here by code.
    /// </summary>
    List<Item> listItems = null;

    // Start is called before the first frame update
    void Start()
    {
        currentMoney = Utils.loadDataFile_1_money();
        currentListCards = Utils.loadDataFile_2_cards();
        cnvShop.transform.Find("lblMoney").GetComponent<Text>().text = "$ "+currentMoney.ToString();

        cnvShop.transform.Find("btnExit").GetComponent<Button>().onClick.AddListener(() =>
        {
            StartCoroutine(exit());
        });
        cnvShop.transform.Find("btnInputSend").GetComponent<Button>().onClick.AddListener(() =>
        {

            Debug.Log(cnvShop.transform.Find("txtInput").GetComponent<InputField>().text);

            // The text is read and handed to the coroutine before the field is cleared below, so
            // clearing does not change the string the reply is built from.
            StartCoroutine(interactShopKeeper(cnvShop.transform.Find("txtInput").GetComponent<InputField>().text));

            cnvShop.transform.Find("txtInput").GetComponent<InputField>().text = "";
            cnvShop.transform.Find("btnInputSend").gameObject.SetActive(false);

        });

        //conversation
        cnvShop.transform.Find("btnInteractuar").GetComponent<Button>().onClick.AddListener(() =>
        {

            if (visibleInputText)
            {
                cnvShop.transform.Find("txtInput").gameObject.SetActive(false);
                visibleInputText = false;
            }
            else
            {
                cnvShop.transform.Find("txtInput").gameObject.SetActive(true);
                visibleInputText = true;
            }


        });
            // conversation
            entityConversation.Add("hola", "hola que tal?");
            // Keys are matched exactly and case-sensitively against single words of the typed
            // text, so each key must be one word as typed; Add throws on a repeated key.
            entityConversation.Add("adios", "Adios,vuelve pronto");
            entityConversation.Add("llamas", "El genial vendedor Breun!");
            entityConversation.Add("sexy", "Hahaha gracias, tu tambien!");
            entityConversation.Add("sexo", "Hahaha, ahora no.");
            entityConversation.Add("beso", "Mmm... luego..");
            entityConversation.Add("vende", "Vendo varias cosas, compralas!");
            entityConversation.Add("pene", "Haha, que encantador");
            entityConversation.Add("estas", "Todo bien con las ventas.");
            entityConversation.Add("sientes", "Todo bien ;3");
            entityConversation.Add("galleta", "No tengo");

            //code extra items
            listSItem.Add("13434243123", "i0001");
            // Each value here is an Item code that showGetItem looks up in listItems.
            listSItem.Add("23434243123", "i0002");

            //code extra characters
            listSCharacter.Add("12343434113", "101");
            listSCharacter.Add("12343434223", "102");
            listSCharacter.Add("12343434333", "103");
            listSCharacter.Add("12343434443", "104");
            listSCharacter.Add("12343434553", "105");
       

        //list Items
        listItems = new List<Item>();
        Sprite img_item_0001 = (Sprite)UnityEngine.Resources.Load("sprites/icon_star", typeof(Sprite));
        Item item_0001 = new Item("i0001", "Roca 1", "Roca numero 1", ItemType.IMPORTANT, 10.5f, img_item_0001);

        Sprite img_item_0002 = (Sprite)UnityEngine.Resources.Load("sprites/icon_e", typeof(Sprite));
        Item item_0002 = new Item("i0002", "Elemento", "Elemento E", ItemType.MISSION, 23.5f, img_item_0002);

        listItems.Add(item_0001);
        listItems.Add(item_0002);
        StartCoroutine(enterShop());
    }

    /// <summary>
    /// Shows the send button only when the field has text: an empty string hides it, while any
    /// other value, including null, shows it.
    /// </summary>
    public void changeInputField()
    {
        string inputText = cnvShop.transform.Find("txtInput").GetComponent<InputField>().text;
        if (inputText != null && inputText.Equals(""))
        {
            cnvShop.transform.Find("btnInputSend").gameObject.SetActive(false);
        }
        else
        {
            cnvShop.transform.Find("btnInputSend").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a farewell message for one second, then asks GameManager to switch to the map state;
    /// the message panel is left active.
    /// </summary>
    public IEnumerator exit()
    {
        cnvShop.transform.Find("imgMessage").gameObject.SetActive(true);
        cnvShop.transform.Find("imgMessage").Find("lblMessage").GetComponent<Text>().text = "Regrese nuevamente";
        yield return new WaitForSeconds(1f);

        GameManager.sharedInstance.changeGameState(GameState.inMap);


    }

    /// <summary>
    /// Shows a greeting for two seconds, then clears and hides the imgMessage panel that exit and
    /// interactShopKeeper also write to.
    /// </summary>
    public IEnumerator enterShop()
    {
        cnvShop.transform.Find("imgMessage").gameObject.SetActive(true);
        cnvShop.transform.Find("imgMessage").Find("lblMessage").GetComponent<Text>().text = "Buenos dias!";
        yield return new WaitForSeconds(2f);
        cnvShop.transform.Find("imgMessage").Find("lblMessage").GetComponent<Text>().text = "";
        cnvShop.transform.Find("imgMessage").gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks a reply, grants an item or card for a known code, then shows the reply with a random
    /// shopkeeper face for three seconds. The reply comes from the first word, left to right, that
    /// is a key in entityConversation: for "hola adios" the reply for "hola" is used, and with no
    /// matching word it stays "Que?".
    /// </summary>
    public IEnumerator interactShopKeeper(string value)
    {
        string messageKeeper = "Que?";
        // Question marks are stripped first, so a word typed as "hola?" still matches the key
        // "hola".
        value = value.Replace("?", "");
        Debug.Log(value);
        string[] wordsInValue = value.Split(' ');

        for (int i = 0; i < wordsInValue.Length; i++)
        {
            if (entityConversation.ContainsKey(wordsInValue[i]))
            {
                messageKeeper = entityConversation[wordsInValue[i]];
                break;
            }
        }
        // The code is the whole input with the marker text removed, so the rest must equal a key
        // exactly: "extra code:K" searches for K. Both tables are checked, so a code present in
        // both grants both.
        if (value.Contains("extra code:"))
        {
            string valueSearch = value.Replace("extra code:", "");
            if (listSItem.ContainsKey(valueSearch))
            {
                showGetItem(listSItem[valueSearch]);
            }
            if (listSCharacter.ContainsKey(valueSearch))
            {
                // Loaded here because showGetCharacter reads listAllCards, which is null at this
                // point unless shopBuy ran earlier.
                listAllCards = (ListCards)UnityEngine.Resources.Load("ScriptableObject/Card/lc_listGameCards");
                // The typed code itself is passed; showGetCharacter matches it against each card's
                // codeClaim.
                showGetCharacter(valueSearch);
            }
        }

        cnvShop.transform.Find("imgMessage").gameObject.SetActive(true);
        cnvShop.transform.Find("imgMessage").Find("lblMessage").GetComponent<Text>().text = messageKeeper;
        // Random.Range with int arguments excludes the upper bound, so the face number is 1, 2 or
        // 3.
        int numRandomFace = Random.Range(1, 4);
        Debug.Log("Sprites/shop/shopkeeper_face_" + numRandomFace);
        Sprite img_item = (Sprite)UnityEngine.Resources.Load("Sprites/shop/shopkeeper_face_" + numRandomFace, typeof(Sprite));

        cnvShop.transform.Find("imgVendorFace").GetComponent<Image>().sprite = img_item;

        yield return new WaitForSeconds(3f);
        cnvShop.transform.Find("imgMessage").Find("lblMessage").GetComponent<Text>().text = "";
        cnvShop.transform.Find("imgMessage").gameObject.SetActive(false);

    }

    /// <summary>
    /// Grants the Item whose code matches and shows it in a pnlGetItem popup. If the code is null
    /// or matches nothing in listItems, nothing is added, but the popup still appears with an empty
    /// name, no sprite and an empty description.
    /// </summary>
    public void showGetItem(string code)
    {

        string name = "";
        Sprite sprite = null;
        string description = "";

        Item itemSale = null;
        if (code != null)
        {
            foreach (Item itemCurrentSearch in listItems)
            {
                if (itemCurrentSearch.code == code)
                {
                    name = itemCurrentSearch.name;
                    sprite = itemCurrentSearch.sprite;
                    description = itemCurrentSearch.description;

                    itemSale = itemCurrentSearch;

                    break;
                }
            }

        }
        if (itemSale != null)
        {
            Utils.addItemInventory(itemSale);
        }
        GameObject pnl_obj = (GameObject)Resources.Load("prefabs/pnlGetItem");
        GameObject pnlGetItem = Instantiate(pnl_obj, cnvShop.transform.position, Quaternion.identity);
        // SetParent keeps the world transform by default, so the local scale is reset to 1
        // afterwards to undo the canvas scaling it would otherwise inherit.
        pnlGetItem.transform.SetParent(cnvShop.transform);
        pnlGetItem.transform.localScale = new Vector3(1, 1, 1);

        pnlGetItem.GetComponent<Transform>().Find("lblItemName").gameObject.GetComponent<Text>().text = name;
        pnlGetItem.GetComponent<Transform>().Find("lblItem").gameObject.GetComponent<Image>().sprite = sprite;
        pnlGetItem.GetComponent<Transform>().Find("lblDetails").gameObject.GetComponent<Text>().text = description;

        pnlGetItem.transform.Find("btnAccept").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlGetItem.gameObject);
        });
    }
    /// <summary>
    /// Same popup flow as showGetItem, but for the first card in listAllCards whose codeClaim
    /// equals the code. listAllCards must be loaded first, since the loop reads it whenever the
    /// code is not null.
    /// </summary>
    public void showGetCharacter(string code){
        string name = "";
        Sprite sprite = null;
        string description = "";

        Card itemCardSale = null;
        if (code != null)
        {
            foreach (Card itemCardCurrentSearch in listAllCards.listCards)
            {
                if (itemCardCurrentSearch.codeClaim == code)
                {
                    name = itemCardCurrentSearch.name;
                    sprite = itemCardCurrentSearch.spritePortrait;
                    description = itemCardCurrentSearch.description;

                    itemCardSale = itemCardCurrentSearch;

                    break;
                }
            }

        }
        if (itemCardSale != null)
        {
            Utils.addCardInventory(itemCardSale);
        }
        GameObject pnl_obj = (GameObject)Resources.Load("prefabs/pnlGetItem");
        GameObject pnlGetItem = Instantiate(pnl_obj, cnvShop.transform.position, Quaternion.identity);
        pnlGetItem.transform.SetParent(cnvShop.transform);
        pnlGetItem.transform.localScale = new Vector3(1, 1, 1);

        pnlGetItem.GetComponent<Transform>().Find("lblItemName").gameObject.GetComponent<Text>().text = name;
        pnlGetItem.GetComponent<Transform>().Find("lblItem").gameObject.GetComponent<Image>().sprite = sprite;
        pnlGetItem.GetComponent<Transform>().Find("lblDetails").gameObject.GetComponent<Text>().text = description;

        pnlGetItem.transform.Find("btnAccept").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlGetItem.gameObject);
        });
    }

    /// <summary>
    /// Opens a buy panel listing one clickable entry for each card code of the first SaleInventory
    /// whose chapter equals the saved chapter. If no entry matches, the stock list stays empty.
    /// </summary>
    public void shopBuy()
    {
        currentMoney = Utils.loadDataFile_1_money();
        cnvShop.transform.Find("lblMoney").GetComponent<Text>().text = "$ "+currentMoney.ToString();

        listAllSaleInventory = (ListSaleInventory)UnityEngine.Resources.Load("ScriptableObject/SaleInventory/Ls_listSaleInventory");
        listAllCards = (ListCards)UnityEngine.Resources.Load("ScriptableObject/Card/lc_listGameCards");
        GameObject pnlBuyCard_obj = (GameObject)Resources.Load("prefabs/Shop/pnlBuyCard");
        GameObject pnlItemSaleCard_obj = (GameObject)Resources.Load("prefabs/Shop/pnlItemSaleCard");
        // Each call creates a new panel and stores it in pnlBuyCard, which the selection and
        // purchase steps then write into.
        pnlBuyCard = Instantiate(pnlBuyCard_obj, cnvShop.transform.position, Quaternion.identity);
        pnlBuyCard.transform.SetParent(cnvShop.transform, true);
        pnlBuyCard.transform.localScale = new Vector3(1, 1, 1);

        GameObject content = pnlBuyCard.GetComponent<Transform>().Find("pnlStock").gameObject.GetComponent<Transform>().Find("listStockViewport").gameObject.GetComponent<Transform>().Find("listStockContent").gameObject;

        int chapter_current_number = Utils.loadDataFile_6_current_chapter();
        Debug.Log("cURRENT LOG? "+chapter_current_number.ToString());

        List<string> list_codes_cards_to_sale = new List<string>();

        for (int i = 0; i < listAllSaleInventory.listSaleInventory.Count; ++i)
        {
            Debug.Log("cURRENT NON ? " + listAllSaleInventory.listSaleInventory[i].chapter.ToString());
            if (listAllSaleInventory.listSaleInventory[i].chapter == chapter_current_number)
            {
                // The first matching entry wins, and its list is referenced rather than copied;
                // for saved chapter 2 with entries for chapters 1 and 2, the chapter 2 list is
                // shown.
                list_codes_cards_to_sale = listAllSaleInventory.listSaleInventory[i].listCards;
                break;
            }
        }
        for (int i = 0; i < list_codes_cards_to_sale.Count; ++i)
        {
            Card cardSale = listAllCards.getCardCode(list_codes_cards_to_sale[i]);

            if (cardSale != null)
            {
                GameObject pnlTexture = Instantiate(pnlItemSaleCard_obj, content.transform.position, Quaternion.identity);
                pnlTexture.transform.SetParent(content.transform, false);
                pnlTexture.transform.localScale = new Vector3(1, 1, 1);

                pnlTexture.GetComponent<Transform>().Find("txtItemCardName").gameObject.GetComponent<Text>().text = cardSale.name;
                pnlTexture.GetComponent<Transform>().Find("txtItemCardStars").gameObject.GetComponent<Text>().text = cardSale.rarity.ToString() ?? "";
                pnlTexture.GetComponent<Transform>().Find("txtItemCardMoney").gameObject.GetComponent<Text>().text = "$" + cardSale.price.ToString();
                pnlTexture.GetComponent<Transform>().Find("imgItemCardAtt").gameObject.GetComponent<Image>().sprite = cardSale.cardAttribute.spriteBase;
                // cardSale is declared inside the loop body, so each listener captures its own
                // card rather than the last one.
                pnlTexture.GetComponent<Button>().onClick.AddListener(() =>
                {
                    selectCardBuyCard(cardSale);
                });
            }

        }

        pnlBuyCard.transform.Find("lblMoney").GetComponent<Text>().text = "$ " + currentMoney.ToString();

        // After closing, pnlBuyCard still refers to the destroyed panel; Unity's null comparison
        // then reports it as null, which confirmBuyCard checks before updating its label.
        pnlBuyCard.GetComponent<Transform>().Find("btnClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlBuyCard.gameObject);
        });
    }

    /// <summary>
    /// Opens a yes/no popup for buying this code at this cost. On yes, it re-checks money and
    /// ownership, because either may have changed since the popup opened. It then lowers
    /// currentMoney, saves the cost with a leading minus (cost 30 becomes "-30"), updates both
    /// money labels, records the code and clears the selection.
    /// </summary>
    private void confirmBuyCard(int cost, string code)
    {
        GameObject pnlMessage_obj = (GameObject)Resources.Load("prefabs/Shop/pnlConfirmMessage");
        GameObject pnlConfirmBuyCard = Instantiate(pnlMessage_obj, cnvShop.transform.position, Quaternion.identity);
        pnlConfirmBuyCard.transform.SetParent(cnvShop.transform, true);
        pnlConfirmBuyCard.transform.localScale = new Vector3(1, 1, 1);

        pnlConfirmBuyCard.transform.Find("btnYes").GetComponent<Button>().onClick.AddListener(() =>
        {
            // With 50 money and a cost of 60, the popup simply closes and nothing is saved.
            if (currentMoney < cost || currentListCards.Contains(code))
            {
                Destroy(pnlConfirmBuyCard.gameObject);
                return;
            }
            currentMoney -= cost;

            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "-" + cost.ToString(), null, 0);
            cnvShop.transform.Find("lblMoney").GetComponent<Text>().text = "$ " + currentMoney.ToString();
            if (pnlBuyCard != null)
            {
                pnlBuyCard.transform.Find("lblMoney").GetComponent<Text>().text = "$ " + currentMoney.ToString();
            }

            Destroy(pnlConfirmBuyCard.gameObject);

            // The code goes into currentListCards so later selections of this card show the
            // already-bought message without reading the save.
            currentListCards.Add(code);
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_2_CARDS, code, null, 0);

            // Deselecting detaches the buy button's listeners so the bought card cannot be
            // confirmed again from it; pnlBuyCard must still exist here.
            deselectCardBuyCard();
        });

        pnlConfirmBuyCard.transform.Find("btnNo").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlConfirmBuyCard.gameObject);
        });
    }
    /// <summary>
    /// Shows a popup with the given text that closes on a click on its root Button.
    /// </summary>
    private void messageBuyCard(string message)
    {
        GameObject pnlMessage_obj = (GameObject)Resources.Load("prefabs/Shop/pnlMessage");
        GameObject pnlMessageBuyCard = Instantiate(pnlMessage_obj, cnvShop.transform.position, Quaternion.identity);
        pnlMessageBuyCard.transform.SetParent(cnvShop.transform, true);
        pnlMessageBuyCard.transform.localScale = new Vector3(1, 1, 1);

        pnlMessageBuyCard.transform.Find("lblDetails").GetComponent<Text>().text = message;

        pnlMessageBuyCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlMessageBuyCard.gameObject);
        });
    }

    /// <summary>
    /// Hides the card detail and detaches the buy button's runtime listeners, showing "$ -" until
    /// another card is selected.
    /// </summary>
    private void deselectCardBuyCard()
    {
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").gameObject.SetActive(false);

        pnlBuyCard.GetComponent<Transform>().Find("btnBuyCurrentSale").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlBuyCard.GetComponent<Transform>().Find("btnBuyCurrentSale").Find("imgMoneyCurrentSale").GetComponent<Text>().text = "$ -";
    }

    /// <summary>
    /// Fills the buy panel's detail area for one card and arms the buy button for it; an owned card
    /// only gets the already-bought message. pnlBuyCard must exist.
    /// </summary>
    private void selectCardBuyCard(Card card)
    {
        if (currentListCards.Contains(card.code))
        {
            messageBuyCard("Ya comprado.");
            return;
        }
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").gameObject.SetActive(true);
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("txtName").GetComponent<Text>().text = card.name;
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("txtNumber").GetComponent<Text>().text = card.code;
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("imgBg").GetComponent<Image>().sprite = card.spritePortrait;
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("txtAttack").GetComponent<Text>().text = card.attack.ToString();
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("txtLife").GetComponent<Text>().text = card.life.ToString();
        pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("imgType").GetComponent<Image>().sprite = card.cardAttribute.spriteBase;
        // All weight markers are hidden, then pnlWeight1 through pnlWeight{weight} are shown, so
        // weight 3 shows three; weight must not exceed the number of pnlWeightN children, or Find
        // returns null.
        foreach (Transform pnlWeight in pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("pnlWeight"))
        {
            pnlWeight.gameObject.SetActive(false);
        }
        for (int i = 1; i <= card.weight; ++i)
        {
            pnlBuyCard.GetComponent<Transform>().Find("imgCurrentSale").Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + i).gameObject.SetActive(true);
        }
        pnlBuyCard.GetComponent<Transform>().Find("btnBuyCurrentSale").Find("imgMoneyCurrentSale").GetComponent<Text>().text = "$ " + card.price.ToString();
        // Runtime listeners are cleared before adding, so one click opens a confirm only for the
        // card selected last rather than once per earlier selection.
        pnlBuyCard.GetComponent<Transform>().Find("btnBuyCurrentSale").GetComponent<Button>().onClick.RemoveAllListeners();
        pnlBuyCard.GetComponent<Transform>().Find("btnBuyCurrentSale").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Uses currentMoney at click time, and confirmBuyCard checks again on yes; a price of
            // 40 with 30 money shows the not-enough-money message.
            if (currentMoney >= card.price)
            {
                confirmBuyCard(card.price, card.code);
            }
            else
            {
                messageBuyCard("No suficiente dinero.");
            }
        });

        //Card Skills
        GameObject texture_obj = (GameObject)Resources.Load("prefabs/CardGame/pnlSkill");
        GameObject content = pnlBuyCard.GetComponent<Transform>().Find("pnlSkills").gameObject.GetComponent<Transform>().Find("pnlSkillsViewport").gameObject.GetComponent<Transform>().Find("pnlSkillsContent").gameObject;

        foreach (Transform child in content.gameObject.transform)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < card.cardSkills.Count; ++i)
        {

            if (card.cardSkills.Count > i)
            {
                GameObject pnlTexture = Instantiate(texture_obj, content.transform.position, Quaternion.identity);
                pnlTexture.transform.SetParent(content.transform, false);
                pnlTexture.transform.localScale = new Vector3(1, 1, 1);

                pnlTexture.GetComponent<Transform>().Find("txtSkillName").gameObject.GetComponent<Text>().text = card.cardSkills[i].name;
                pnlTexture.GetComponent<Transform>().Find("txtSkillDamage").gameObject.GetComponent<Text>().text = card.cardSkills[i].damage.ToString() ?? "";
                pnlTexture.GetComponent<Transform>().Find("txtSkillHeal").gameObject.GetComponent<Text>().text = card.cardSkills[i].heal.ToString() ?? "";
                pnlTexture.GetComponent<Transform>().Find("txtAlly").gameObject.GetComponent<Text>().text = card.cardSkills[i].ally ? "Si" : "No";
                pnlTexture.GetComponent<Transform>().Find("txtObjs").gameObject.GetComponent<Text>().text = card.cardSkills[i].targets.ToString() ?? "";
                pnlTexture.GetComponent<Transform>().Find("txtEnergy").gameObject.GetComponent<Text>().text = card.cardSkills[i].energy.ToString() ?? "";
                pnlTexture.GetComponent<Transform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text = card.cardSkills[i].description ?? "";

                CardAttribute skill_attribute = GameManager.sharedInstance.getAttribute(card.cardSkills[i].attributeCode);
                pnlTexture.GetComponent<Transform>().Find("spriteSkillType").gameObject.GetComponent<Image>().sprite = skill_attribute.spriteBase;

                if (card.cardSkills[i].myEffect != null)
                {
                    pnlTexture.GetComponent<Transform>().Find("txtOwnEffect").gameObject.GetComponent<Text>().text = card.cardSkills[i].myEffect.description;
                }
                if (card.cardSkills[i].obEffect != null)
                {
                    pnlTexture.GetComponent<Transform>().Find("txtObjEffect").gameObject.GetComponent<Text>().text = card.cardSkills[i].obEffect.description;
                }
            }
        }
    }

    /// <summary>
    /// Calls Utils.loadDataFile with no arguments; whatever it does is defined in Utils.
    /// </summary>
    public void creationCard()
    {
        Utils.loadDataFile();
    }
}
