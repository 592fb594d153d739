/*
 * Builds the battle menus for one player character: the skill list, the inventory item list, a
 * filtered skill list, a text list of active status effects, and the panel that confirms a chosen
 * skill. showListSkill and filterCharacterAttack both rebuild the rows under pnlSkillsContent from
 * the character's enabled skills. Each row hides its values while the character is confused and is
 * tinted when it matches the copied skill or costs more energy than the character has. A row click
 * leads to confirmSkill, which enters target selection, destroys pnlCharacterSkills, sets
 * selectAllies, selectEnemys and the two target caps, and opens pnlConfirmSkill. showListItem
 * builds item rows whose clicks go to confirmItem instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// Switches the character panel to skill mode by showing the skills list, filter and basic
    /// attack button and hiding the items list, then adds one row per skill whose status is true.
    /// index is not used here; each row's click handler passes it on to confirmSkill.
    /// </summary>
    private void showListSkill(int index, CardEntity cardEntity)
    {
        pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlItems").gameObject.SetActive(false);
        pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlSkills").gameObject.SetActive(true);

        pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlFilter").gameObject.SetActive(true);
        pnlCharacterSkills.GetComponent<RectTransform>().Find("btnBasicAttack").gameObject.SetActive(true);


        // The row prefab is loaded from Resources on every call. The content object is reached by
        // name through pnlSkills, pnlSkillsViewport and pnlSkillsContent, so renaming any of those
        // children in the panel prefab makes Find return null and this line throws.
        GameObject preListItems = Resources.Load<GameObject>("prefabs/CardGame/pnlSkill");
        GameObject preListItemsContent = pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlSkills").gameObject.GetComponent<RectTransform>().Find("pnlSkillsViewport").gameObject.GetComponent<RectTransform>().Find("pnlSkillsContent").gameObject;
        // Placeholders shown while the character is confused: the short one stands in for numbers,
        // flags and the type, and the longer one for the name and description.
        string symbolUnknown = "??";
        string nameUnknown = "?????";

        // Removes the rows from the previous fill. Destroy is deferred to the end of the frame, so
        // the old rows are still children while the new ones are added, and they disappear before
        // the next frame is drawn.
        foreach (RectTransform child in preListItemsContent.transform)
        {
            Destroy(child.gameObject);
        }
        // Skills with status false get no row, so a row's position in the list does not always
        // equal its skill index.
        for (int i = 0; i < cardEntity.getCardSkills().Count; i++)
        {
            if (cardEntity.getCardSkills().Count > i && cardEntity.getCardSkills()[i].status)
            {
                // A per-iteration copy of the loop variable for the click lambda. Capturing i
                // directly would give every handler the same variable, which ends at Count once
                // the loop finishes.
                int skillNum = i;
                GameObject listItemsModel = Instantiate(preListItems, preListItemsContent.transform.position, Quaternion.identity);
                // worldPositionStays false keeps the prefab's local layout under the content
                // object; the scale is then reset to 1.
                listItemsModel.transform.SetParent(preListItemsContent.transform, false);
                listItemsModel.transform.localScale = new Vector3(1, 1, 1);
                listItemsModel.GetComponent<RectTransform>().Find("txtSkillName").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? nameUnknown : cardEntity.getCardSkills()[i].name;
                listItemsModel.GetComponent<RectTransform>().Find("txtSkillDamage").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].damage.ToString();
                listItemsModel.GetComponent<RectTransform>().Find("txtSkillHeal").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].heal.ToString();
                // The conditional operator groups from the right, so a confused character shows
                // the placeholder, and otherwise the ally flag shows "Si" or "No".
                listItemsModel.GetComponent<RectTransform>().Find("txtAlly").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].ally ? "Si" : "No";
                // A blind character's target column reads "1", which matches the cap confirmSkill
                // applies to skills with more than one target. Otherwise the column shows the
                // skill's targets count.
                listItemsModel.GetComponent<RectTransform>().Find("txtObjs").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : (cardEntity.boolBlind ? "1" : "" + cardEntity.getCardSkills()[i].targets);
                listItemsModel.GetComponent<RectTransform>().Find("txtEnergy").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].energy.ToString();
                listItemsModel.GetComponent<RectTransform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? nameUnknown : cardEntity.getCardSkills()[i].description;
                listItemsModel.GetComponent<RectTransform>().Find("txtType").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].type;


                // The skill's attribute is fetched from the GameManager shared instance for its
                // icon. The lookup runs even while confused, and the sprite is then cleared to
                // null.
                CardAttribute cardAttribute = GameManager.sharedInstance.getAttribute(cardEntity.getCardSkills()[i].attributeCode);

                listItemsModel.GetComponent<RectTransform>().Find("spriteSkillType").gameObject.GetComponent<Image>().sprite = cardEntity.boolConfuse ? null : cardAttribute.spriteBase;

                // The own-effect and target-effect texts are written only when that effect exists;
                // otherwise the prefab's default text stays.
                if (cardEntity.getCardSkills()[i].myEffect != null)
                {
                    listItemsModel.GetComponent<RectTransform>().Find("txtOwnEffect").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].myEffect.description;
                }
                if (cardEntity.getCardSkills()[i].obEffect != null)
                {
                    listItemsModel.GetComponent<RectTransform>().Find("txtObjEffect").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardEntity.getCardSkills()[i].obEffect.description;
                }
                // A row whose skill code equals the copied skill's code is tinted pink.
                if (cardEntity.copySkill != null)
                {
                    if (cardEntity.getCardSkills()[skillNum].code == cardEntity.copySkill.code)
                    {
                        listItemsModel.GetComponent<RectTransform>().GetComponent<Image>().color = new Color(0.91f, 0.07f, 0.59f, 1);
                    }
                }

                // The energy cost is doubled while confused. For example, with energy 5 and a
                // skill cost of 3, 5 - 3 = 2, so the row is untinted; confused, the cost is 6, 5 -
                // 6 = -1, and the row turns dark red. This check runs after the copySkill tint, so
                // a copied skill the character cannot afford ends up dark red.
                if (cardEntity.getEnergy() - (cardEntity.boolConfuse ? (cardEntity.getCardSkills()[skillNum].energy * 2) : cardEntity.getCardSkills()[skillNum].energy) < 0)
                {
                    listItemsModel.GetComponent<RectTransform>().GetComponent<Image>().color = new Color(0.21f, 0f, 0.01f, 1);
                }

                // The handler repeats the energy check against the energy at click time, not at
                // build time. If the skill is affordable, it calls confirmSkill, which sets
                // selectAllies again from the skill's ally flag. If not, it shows a warning and
                // the list stays open.
                listItemsModel.GetComponent<RectTransform>().GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (cardEntity.getEnergy() - (cardEntity.boolConfuse ? (cardEntity.getCardSkills()[skillNum].energy * 2) : cardEntity.getCardSkills()[skillNum].energy) >= 0)
                    {
                        Debug.Log(skillNum);
                        selectAllies = true;
                        confirmSkill(index, cardEntity.getCardSkills()[skillNum], cardEntity);
                    }
                    else
                    {
                        Debug.Log(skillNum);
                        showMessage("WARNING", "No tiene energia suficiente!.");
                    }
                });
            }
        }
    }

    /// <summary>
    /// Switches the character panel to item mode by showing the items list and hiding the skills
    /// list, the filter and the basic attack button. It then adds one row per inventory entry whose
    /// code is found in the listAllItems catalog.
    /// </summary>
    private void showListItem(int index, CardEntity cardEntity)
    {
        pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlItems").gameObject.SetActive(true);
        pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlSkills").gameObject.SetActive(false);

        pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlFilter").gameObject.SetActive(false);
        pnlCharacterSkills.GetComponent<RectTransform>().Find("btnBasicAttack").gameObject.SetActive(false);


        // This uses a different prefab and content path than the skill list: pnlItems,
        // listItemsViewport, listItemsContent.
        GameObject preListItems = Resources.Load<GameObject>("prefabs/Inventory/pnlInventoryItem");
        GameObject preListItemsContent = pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlItems").gameObject.GetComponent<RectTransform>().Find("listItemsViewport").gameObject.GetComponent<RectTransform>().Find("listItemsContent").gameObject;

        foreach (RectTransform child in preListItemsContent.transform)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < listInventoryItems.Count; i++)
        {
            if (listInventoryItems.Count > i)
            {
                // An inventory entry whose code is not in the catalog gets no row. The catalog
                // lookup is called once for this check and again on the next line.
                if (listAllItems.getItemCode(listInventoryItems[i].code) != null)
                {
                    Item itemInventory = listAllItems.getItemCode(listInventoryItems[i].code);
                    // The quantity comes from the inventory entry, while the name, type and sprite
                    // come from the catalog item.
                    int quantity = listInventoryItems[i].quantity;

                    GameObject listItemsModel = Instantiate(preListItems, preListItemsContent.transform.position, Quaternion.identity);
                    listItemsModel.transform.SetParent(preListItemsContent.transform, false);
                    listItemsModel.transform.localScale = new Vector3(1, 1, 1);
                    // An ItemType outside the three cases below leaves the type label empty.
                    string textType = "";
                    switch (itemInventory.type)
                    {
                        case ItemType.CONSUMABLE:
                            textType = "Consumable";
                            break;
                        case ItemType.IMPORTANT:
                            textType = "Important";
                            break;
                        case ItemType.MISSION:
                            textType = "Mission";
                            break;
                    }
                    listItemsModel.GetComponent<RectTransform>().Find("txtItemName").gameObject.GetComponent<Text>().text = itemInventory.name;
                    listItemsModel.GetComponent<RectTransform>().Find("txtItemType").gameObject.GetComponent<Text>().text = textType;
                    listItemsModel.GetComponent<RectTransform>().Find("txtItemQuantity").gameObject.GetComponent<Text>().text = " x " + quantity;
                    listItemsModel.GetComponent<RectTransform>().Find("imgItem").gameObject.GetComponent<Image>().sprite = itemInventory.sprite;
                    // An item click goes straight to confirmItem with the same index and the
                    // catalog item, with no energy or quantity check here.
                    listItemsModel.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        confirmItem(index, itemInventory);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Maps a slot code to its entity ("p1" to "p3" for the player side, "e1" to "e3" for the enemy
    /// side) and returns one line per active flag, in fixed order. An unknown code, or a slot whose
    /// entity is null, returns an empty list. For example, an active shield with 2 turns left adds
    /// "+ Shield (2 turn(s) )".
    /// </summary>
    private List<String> getListCurrentEffects(String code)
    {
        List<String> effectString = new List<String>();
        CardEntity entitySelected = null;

        // The match is exact and case-sensitive, so "P1" or " p1" selects nothing.
        switch (code)
        {
            case "p1":
                entitySelected = cardEntityP1;
                break;
            case "p2":
                entitySelected = cardEntityP2;
                break;
            case "p3":
                entitySelected = cardEntityP3;
                break;
            case "e1":
                entitySelected = cardEntityE1;
                break;
            case "e2":
                entitySelected = cardEntityE2;
                break;
            case "e3":
                entitySelected = cardEntityE3;
                break;
        }
        if (entitySelected != null)
        {
            // The lines below carry a "+" prefix. Each one reads its own turn counter, so the
            // order of these checks is the order of the returned lines.
            if (entitySelected.boolCounter)
            {
                effectString.Add("+ Counter (" + entitySelected.cantTurnCounter + " turn(s) )");
            }
            if (entitySelected.boolDivert)
            {
                effectString.Add("+ Divert (" + entitySelected.cantTurnDivert + " turn(s) )");
            }
            if (entitySelected.boolShield)
            {
                effectString.Add("+ Shield (" + entitySelected.cantTurnShield + " turn(s) )");
            }
            if (entitySelected.boolChangeWeather)
            {
                effectString.Add("+ Change Weather (" + entitySelected.cantTurnChangeWeather + " turn(s) )");
            }
            // This entry is driven by boolCantGainMoney and shows cantGainMoney as its turn count.
            if (entitySelected.boolCantGainMoney)
            {
                effectString.Add("+ Gain Money (" + entitySelected.cantGainMoney + " turn(s) )");
            }
            if (entitySelected.boolUpAttack)
            {
                effectString.Add("+ Up Attack (" + entitySelected.cantTurnUpAttack + " turn(s) )");
            }
            if (entitySelected.boolUpSpeed)
            {
                effectString.Add("+ Up Speed (" + entitySelected.cantTurnUpSpeed + " turn(s) )");
            }
            if (entitySelected.boolCopySkill)
            {
                effectString.Add("+ Copy Skill (" + entitySelected.cantTurnCopySkill + " turn(s) )");
            }
            if (entitySelected.boolUpPriority)
            {
                effectString.Add("+ Up Priority (" + entitySelected.cantTurnUpPriority + " turn(s) )");
            }
            if (entitySelected.boolDownPriority)
            {
                effectString.Add("+ Down Priority (" + entitySelected.cantTurnDownPriority + " turn(s) )");
            }
            if (entitySelected.boolChangeForm)
            {
                effectString.Add("+ Change Form (" + entitySelected.cantTurnChangeForm + " turn(s) )");
            }
            // From here on the lines carry a "-" prefix. Any caller that reads the sign sees these
            // as the second group.
            if (entitySelected.boolDamageEffect)
            {
                effectString.Add("- Damage Effect (" + entitySelected.cantTurnDamageEffect + " turn(s) )");
            }
            if (entitySelected.boolNegateAttack)
            {
                effectString.Add("- Negate Attack (" + entitySelected.cantTurnNegateAttack + " turn(s) )");
            }
            if (entitySelected.boolNegatePlay)
            {
                effectString.Add("- Negate Play (" + entitySelected.cantTurnNegatePlay + " turn(s) )");
            }
            if (entitySelected.boolConfuse)
            {
                effectString.Add("- Confuse (" + entitySelected.cantTurnConfuse + " turn(s) )");
            }
            if (entitySelected.boolConsumeMoney)
            {
                effectString.Add("- Consume Money (" + entitySelected.cantTurnConsumeMoney + " turn(s) )");
            }
            if (entitySelected.boolNegativeSpeed)
            {
                effectString.Add("- Negative Speed (" + entitySelected.cantTurnNegativeSpeed + " turn(s) )");
            }
            if (entitySelected.boolDownAttack)
            {
                effectString.Add("- Down Attack (" + entitySelected.cantTurnDownAttack + " turn(s) )");
            }
            if (entitySelected.boolBlind)
            {
                effectString.Add("- Blind (" + entitySelected.cantTurnBlind + " turn(s) )");
            }
        }

        return effectString;
    }

    /// <summary>
    /// Rebuilds the skill rows using a filter. A typeAttack of 0 shows every enabled skill, 1 only
    /// skills with damage above 0, and 2 only skills with heal above 0; any other value leaves the
    /// list empty. index must be 1, 2 or 3 to pick a player slot. Unlike showListSkill, this method
    /// does not toggle which sub-panels are visible.
    /// </summary>
    private void filterCharacterAttack(int index, int typeAttack)
    {
        // Does nothing when no skills panel is set.
        if (pnlCharacterSkills != null)
        {
            GameObject preListItemsContent = pnlCharacterSkills.GetComponent<RectTransform>().Find("pnlSkills").gameObject.GetComponent<RectTransform>().Find("pnlSkillsViewport").gameObject.GetComponent<RectTransform>().Find("pnlSkillsContent").gameObject;
            GameObject preListItems = Resources.Load<GameObject>("prefabs/CardGame/pnlSkill");
            string symbolUnknown = "??";
            string nameUnknown = "?????";

            CardEntity currentCardEntity = null;
            // Only player slots are mapped here; enemy entities are never listed by this method.
            switch (index)
            {
                case 1:
                    currentCardEntity = cardEntityP1;
                    break;
                case 2:
                    currentCardEntity = cardEntityP2;
                    break;
                case 3:
                    currentCardEntity = cardEntityP3;
                    break;
            }

            foreach (RectTransform child in preListItemsContent.transform)
            {
                Destroy(child.gameObject);
            }
            for (int i = 0; i < currentCardEntity.getCardSkills().Count; i++)
            {
                // The skill's status is checked before the filter, so disabled skills stay hidden
                // under every filter.
                if (currentCardEntity.getCardSkills()[i].status && currentCardEntity.getCardSkills().Count > i)
                {
                    bool isVisible = false;
                    // Example: a skill with damage 0 and heal 4 is shown under filters 0 and 2 but
                    // not under 1.
                    if (typeAttack == 0)
                    {
                        isVisible = true;
                    }
                    else if (typeAttack == 1)
                    {
                        if (currentCardEntity.getCardSkills()[i].damage > 0)
                        {
                            isVisible = true;
                        }
                    }
                    else if (typeAttack == 2)
                    {
                        if (currentCardEntity.getCardSkills()[i].heal > 0)
                        {
                            isVisible = true;
                        }
                    }
                    if (isVisible)
                    {
                        // Copied for the click lambda for the same reason as in showListSkill.
                        int skillNum = i;
                        GameObject listItemsModel = Instantiate(preListItems, preListItemsContent.transform.position, Quaternion.identity);
                        listItemsModel.transform.SetParent(preListItemsContent.transform, false);
                        listItemsModel.transform.localScale = new Vector3(1, 1, 1);
                        listItemsModel.GetComponent<RectTransform>().Find("txtSkillName").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? nameUnknown : currentCardEntity.getCardSkills()[i].name;
                        listItemsModel.GetComponent<RectTransform>().Find("txtSkillDamage").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].damage.ToString();
                        listItemsModel.GetComponent<RectTransform>().Find("txtSkillHeal").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].heal.ToString();
                        listItemsModel.GetComponent<RectTransform>().Find("txtAlly").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].ally ? "Si" : "No";
                        listItemsModel.GetComponent<RectTransform>().Find("txtObjs").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : (currentCardEntity.boolBlind ? "1" : "" + currentCardEntity.getCardSkills()[i].targets);
                        listItemsModel.GetComponent<RectTransform>().Find("txtEnergy").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].energy.ToString();
                        listItemsModel.GetComponent<RectTransform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? nameUnknown : currentCardEntity.getCardSkills()[i].description;
                        listItemsModel.GetComponent<RectTransform>().Find("txtType").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].type;

                        CardAttribute cardAttribute = GameManager.sharedInstance.getAttribute(currentCardEntity.getCardSkills()[i].attributeCode);

                        listItemsModel.GetComponent<RectTransform>().Find("spriteSkillType").gameObject.GetComponent<Image>().sprite = currentCardEntity.boolConfuse ? null : cardAttribute.spriteBase;


                        if (currentCardEntity.getCardSkills()[i].myEffect != null)
                        {
                            listItemsModel.GetComponent<RectTransform>().Find("txtOwnEffect").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].myEffect.description;
                        }
                        if (currentCardEntity.getCardSkills()[i].obEffect != null)
                        {
                            listItemsModel.GetComponent<RectTransform>().Find("txtObjEffect").gameObject.GetComponent<Text>().text = currentCardEntity.boolConfuse ? symbolUnknown : currentCardEntity.getCardSkills()[i].obEffect.description;
                        }

                        // Here the energy tint is applied before the copySkill tint, so in this
                        // list a copied skill the character cannot afford shows pink, while
                        // showListSkill shows it dark red.
                        if (currentCardEntity.getEnergy() - (currentCardEntity.boolConfuse ? (currentCardEntity.getCardSkills()[skillNum].energy * 2) : currentCardEntity.getCardSkills()[skillNum].energy) < 0)
                        {
                            listItemsModel.GetComponent<RectTransform>().GetComponent<Image>().color = new Color(0.21f, 0f, 0.01f, 1);
                        }

                        if (currentCardEntity.copySkill != null)
                        {
                            if (currentCardEntity.getCardSkills()[skillNum].code == currentCardEntity.copySkill.code)
                            {
                                listItemsModel.GetComponent<RectTransform>().GetComponent<Image>().color = new Color(0.91f, 0.07f, 0.59f, 1);
                            }
                        }

                        // This handler works the same way as in showListSkill, but it uses the
                        // entity chosen from index.
                        listItemsModel.GetComponent<RectTransform>().GetComponent<Button>().onClick.AddListener(() =>
                        {
                            if (currentCardEntity.getEnergy() - (currentCardEntity.boolConfuse ? (currentCardEntity.getCardSkills()[skillNum].energy * 2) : currentCardEntity.getCardSkills()[skillNum].energy) >= 0)
                            {
                                Debug.Log(skillNum);
                                selectAllies = true;
                                confirmSkill(index, currentCardEntity.getCardSkills()[skillNum], currentCardEntity);
                            }
                            else
                            {
                                Debug.Log(skillNum);
                                showMessage("WARNING", "No tiene energia suficiente!.");
                            }
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears both target-selection flags so that neither side can be picked.
    /// </summary>
    private void selectTargetPhase()
    {
        selectAllies = false;
        selectEnemys = false;
    }

    /// <summary>
    /// Moves the battle to target selection for the chosen skill, fixes which side can be targeted
    /// and how many targets can be picked, and shows the confirmation panel.
    /// </summary>
    private void confirmSkill(int index, CardSkill cardSkill, CardEntity cardEntity)
    {
        // The phase changes before the skills panel is destroyed. The cancel handler below
        // rebuilds the skill selection through selectSkillPlayer.
        changeCardGamePhase(CardGamePhase.selectTarget);

        Destroy(pnlCharacterSkills);
        string symbolUnknown = "??";
        string nameUnknown = "?????";
        // An ally skill points the camera at the player side and allows no enemy targets. The ally
        // cap equals the skill's targets, except that blindness cuts it to 1 when targets is above
        // 1. For example, targets 3 while blind gives 1, and targets 0 stays 0.
        if (cardSkill.ally)
        {
            selectAllies = true;
            selectEnemys = false;
            changeCamera(cameraPlayer);
            contMaxEnemyTargets = 0;

            if (cardSkill.targets <= 1)
            {
                contMaxAllyTargets = cardSkill.targets;
            }
            else
            {
                contMaxAllyTargets = cardSkill.targets;
                if (cardEntity.boolBlind)
                {
                    contMaxAllyTargets = 1;
                }
            }
        }
        else
        {
            // An enemy skill mirrors the ally branch: the camera turns to the enemy side, the
            // enemy cap follows the skill's targets with the same blindness rule, and the ally cap
            // is 0.
            selectAllies = false;
            selectEnemys = true;
            changeCamera(cameraEnemy);

            if (cardSkill.targets <= 1)
            {
                contMaxEnemyTargets = cardSkill.targets;
            }
            else
            {
                contMaxEnemyTargets = cardSkill.targets;
                if (cardEntity.boolBlind)
                {
                    contMaxEnemyTargets = 1;
                }
            }

            contMaxAllyTargets = 0;
        }
        // A skill of type "IN" turns off both selection flags after the side has been chosen. The
        // camera and target caps set above are left as they are.
        if (cardSkill.type == "IN")
        {
            selectAllies = false;
            selectEnemys = false;
        }
        // Clears any highlighted targets on both sides before the new selection starts.
        deselectEnemies();
        deselectAllies();

        // The panel is created at the pointCreationBottom marker. SetParent with
        // worldPositionStays true keeps it at that world position under the canvas. The instance
        // is kept in pnlConfirmSkill so the cancel handler can destroy it.
        Transform posPanel = cnvCardGame.transform.Find("pointCreationBottom").transform;
        GameObject panelModel = Resources.Load<GameObject>("prefabs/CardGame/pnlConfirmSkill");
        pnlConfirmSkill = Instantiate(panelModel, posPanel.position, Quaternion.identity);
        pnlConfirmSkill.transform.SetParent(cnvCardGame.transform, true);
        pnlConfirmSkill.transform.localScale = new Vector3(1, 1, 1);
        // The same confusion and blindness masking as in the skill rows, so the confirmation hides
        // whatever the list hid.
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtSkillName").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? nameUnknown : cardSkill.name;
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtSkillDamage").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.damage.ToString();
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtSkillHeal").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.heal.ToString();
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtAlly").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.ally ? "Si" : "No";
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtObjs").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : (cardEntity.boolBlind ? "1" : "" + cardSkill.targets);
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtEnergy").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.energy.ToString();
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? nameUnknown : cardSkill.description;
        pnlConfirmSkill.GetComponent<RectTransform>().Find("txtType").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.type;

        CardAttribute cardAttribute = GameManager.sharedInstance.getAttribute(cardSkill.attributeCode);

        pnlConfirmSkill.GetComponent<RectTransform>().Find("spriteSkillType").gameObject.GetComponent<Image>().sprite = cardEntity.boolConfuse ? null : cardAttribute.spriteBase;


        if (cardSkill.myEffect != null)
        {
            pnlConfirmSkill.GetComponent<RectTransform>().Find("txtOwnEffect").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.myEffect.description;
        }
        if (cardSkill.obEffect != null)
        {
            pnlConfirmSkill.GetComponent<RectTransform>().Find("txtObjEffect").gameObject.GetComponent<Text>().text = cardEntity.boolConfuse ? symbolUnknown : cardSkill.obEffect.description;
        }

        // Accept hands the slot index and skill to acceptSkill. The selection flags and target
        // caps set above are still in place when it runs.
        pnlConfirmSkill.GetComponent<RectTransform>().Find("btnAcceptSkill").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            acceptSkill(index, cardSkill);
        });
        // Cancel puts the phase back to selectSkill by assigning gamePhase directly, destroys the
        // confirmation panel, and calls selectSkillPlayer for the same slot to bring back the
        // skill choice.
        pnlConfirmSkill.GetComponent<RectTransform>().Find("btnCancelSkill").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            gamePhase = CardGamePhase.selectSkill;
            Debug.Log("PHASE: SELECT SKILL");
            Destroy(pnlConfirmSkill);
            selectSkillPlayer(index);
        });
    }
}
