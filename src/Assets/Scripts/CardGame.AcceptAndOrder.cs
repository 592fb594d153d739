using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// This opens the confirmation panel for using an item from ally slot index and switches to
    /// ally targeting.
    /// </summary>
    private void confirmItem(int index, Item item)
    {
        changeCardGamePhase(CardGamePhase.selectTarget);
        Destroy(pnlCharacterSkills);
        selectAllies = true;
        selectEnemys = false;
        changeCamera(cameraPlayer);
        // Item targeting is limited to allies: no enemy may be chosen, and up to item.targets
        // allies may be.
        contMaxEnemyTargets = 0;
        contMaxAllyTargets = item.targets;
        // Clearing both sides removes arrows and flags left from a previous selection, so they do
        // not count toward this item.
        deselectEnemies();
        deselectAllies();

        var point = cnvCardGame.transform.Find("pointCreationBottom").transform;
        var go = Resources.Load("prefabs/CardGame/pnlConfirmItem") as GameObject;
        pnlConfirmItem = Instantiate(go, point.position, Quaternion.identity);
        pnlConfirmItem.transform.SetParent(cnvCardGame.transform);
        // SetParent keeps world position and adjusts local scale to preserve world scale, so the
        // scale is set back to 1 under the canvas.
        pnlConfirmItem.transform.localScale = new Vector3(1f, 1f, 1f);

        // Any other item type leaves this label empty.
        var itemType = "";
        switch (item.type)
        {
            case ItemType.CONSUMABLE:
                itemType = "Consumable";
                break;
            case ItemType.IMPORTANT:
                itemType = "Important";
                break;
            case ItemType.MISSION:
                itemType = "Mission";
                break;
        }

        pnlConfirmItem.GetComponent<Transform>().Find("txtItemName").gameObject.GetComponent<Text>().text =
            item.name;
        pnlConfirmItem.GetComponent<Transform>().Find("txtItemType").gameObject.GetComponent<Text>().text =
            itemType;
        pnlConfirmItem.GetComponent<Transform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text =
            item.description;
        pnlConfirmItem.GetComponent<Transform>().Find("iconItem").gameObject.GetComponent<Image>().sprite =
            item.sprite;
        pnlConfirmItem.GetComponent<Transform>().Find("btnAcceptItem").gameObject.GetComponent<Button>().onClick
            .AddListener(() => { StartCoroutine(acceptItem(index, item)); });
        pnlConfirmItem.GetComponent<Transform>().Find("btnCancelItem").gameObject.GetComponent<Button>().onClick
            .AddListener(
                () =>
                {
                    // Cancel assigns the phase directly and reopens skill choice for the same ally
                    // index.
                    gamePhase = CardGamePhase.selectSkill;
                    Debug.Log("PHASE: SELECT SKILL");
                    Destroy(pnlConfirmItem);
                    selectSkillPlayer(index);
                });
    }

    /// <summary>
    /// This runs as a coroutine so it can wait between targets. It consumes the item, then returns
    /// to skill selection or moves on to ordering.
    /// </summary>
    private IEnumerator acceptItem(int index, Item item)
    {
        var listTargets = new List<string>();
        if (selectAlly1) listTargets.Add("p1");
        if (selectAlly2) listTargets.Add("p2");
        if (selectAlly3) listTargets.Add("p3");

        var countTargets = 0;
        if (selectAlly1) countTargets++;
        if (selectAlly2) countTargets++;
        if (selectAlly3) countTargets++;

        // The item is applied only when at least item.targets allies are marked, so an item whose
        // targets is 0 always falls through to the warning. Selecting more allies than
        // item.targets still passes this check.
        if (item.targets >= 1 && countTargets >= item.targets)
        {
            // An index outside 1 to 3 marks no ally as having acted, yet the item is still saved
            // and applied.
            if (index == 1)
            {
                selectSkillAlly1 = true;
                showAllyStatus(cardEntityP1, cubeCardPlayer1, 1);
            }
            else if (index == 2)
            {
                selectSkillAlly2 = true;
                showAllyStatus(cardEntityP2, cubeCardPlayer2, 2);
            }
            else if (index == 3)
            {
                selectSkillAlly3 = true;
                showAllyStatus(cardEntityP3, cubeCardPlayer3, 3);
            }

            // The item code is written to the items save file before the effects run. The
            // inventory list is then reloaded from that file so it reflects the save.
            Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, item.code, null, -1);
            listInventoryItems = Utils.loadDataFile_3_items();
            Destroy(pnlConfirmItem.gameObject);

            var resultEffects = "";
            // The effect lines are built once, outside the loop, and shown on every target's
            // panel.
            if (item.recover_status) resultEffects += "RECUPERAR STATUS\n";
            if (item.recover_all_status) resultEffects += "RECUPERAR TOTAL\n";
            if (item.revive) resultEffects += "REVIVE\n";

            GameObject pnlApplyItem = null;
            // listTargets is filled in p1, p2, p3 order, so effects and result panels follow that
            // order, with the camera switching to each ally in turn.
            foreach (var codeTarget in listTargets)
            {
                CardEntity cardEntity = null;
                switch (codeTarget)
                {
                    case "p1":
                        changeCamera(cameraPlayer1);
                        if (cardEntityP1 != null) cardEntity = cardEntityP1;
                        break;
                    case "p2":
                        changeCamera(cameraPlayer2);
                        if (cardEntityP2 != null) cardEntity = cardEntityP2;
                        break;
                    case "p3":
                        changeCamera(cameraPlayer3);
                        if (cardEntityP3 != null) cardEntity = cardEntityP3;
                        break;
                }

                var restHeal = 0;
                if (item.recover_life > 0)
                {
                    // Dividing by 100d turns the percentage into a floating-point fraction before
                    // the cast truncates. For example, max life 95 with recover_life 30 gives
                    // 28.5, which is healed and shown as 28.
                    restHeal = (int) (cardEntity.getMaxLife() * (item.recover_life / 100d));
                    cardEntity.heal(restHeal);
                    changeBarLife(codeTarget);
                }

                var restEnergy = 0;
                if (item.recover_energy > 0)
                {
                    // This uses the same percentage rule as healing. For example, max energy 60
                    // with recover_energy 25 gives 15.
                    restEnergy = (int) (cardEntity.getMaxEnergy() * (item.recover_energy / 100d));
                    cardEntity.recoverEnergy(restEnergy);
                    changeBarEnergy(codeTarget);
                }

                // Revive acts only on a dead target. On a living one the item still heals,
                // restores energy and clears status as configured.
                if (item.revive && cardEntity.isDead())
                {
                    cardEntity.setDead(false);
                    cardEntity.setActive(true);
                }

                if (item.recover_status)
                {
                    cardEntity.resetOneNegativeStatus();
                }

                if (item.recover_all_status)
                {
                    cardEntity.resetNegativeStatus();
                }

                var goApplyItem = Resources.Load("prefabs/CardGame/pnlApplyItem") as GameObject;
                var pointApplyItem = cnvCardGame.GetComponent<Transform>().Find("pointCreationLeft").gameObject;
                pnlApplyItem = Instantiate(goApplyItem, pointApplyItem.transform.position, Quaternion.identity);
                pnlApplyItem.transform.SetParent(pointApplyItem.transform);
                // The scale is reset to 1 for the same reason as the confirm panel, since
                // SetParent keeps world scale.
                pnlApplyItem.transform.localScale = new Vector3(1f, 1f, 1f);

                if (restHeal > 0)
                {
                    pnlApplyItem.transform.Find("txtResultHeal").GetComponent<Text>().text = "+" + restHeal;
                }
                else
                {
                    pnlApplyItem.transform.Find("txtResultHeal").gameObject.SetActive(false);
                }

                if (restEnergy > 0)
                {
                    pnlApplyItem.transform.Find("txtResultEnergy").GetComponent<Text>().text = "+" + restEnergy;
                }
                else
                {
                    pnlApplyItem.transform.Find("txtResultEnergy").gameObject.SetActive(false);
                }

                pnlApplyItem.transform.Find("txtResultEffect").GetComponent<Text>().text = resultEffects;
                // The coroutine pauses two seconds per target so each result panel stays visible.
                // A whole item use therefore takes 2 s times the number of selected allies.
                yield return new WaitForSeconds(2f);
                Destroy(pnlApplyItem.gameObject);
            }

            selectAllies = true;
            deselectEnemies();
            Destroy(pnlApplyItem.gameObject);
            changeCamera(cameraPlayer);
            gamePhase = CardGamePhase.selectSkill;
            Debug.Log("PHASE: SELECT SKILL");
            placeCards();
            // The round moves to ordering only when every ally slot has either chosen or cannot
            // act: it is empty, charging an attack, negated or dead. The null check comes first so
            // the member reads are skipped for an empty slot.
            if (selectSkillAlly1 || cardEntityP1 == null || cardEntityP1.boolChargeAttack || cardEntityP1.boolNegatePlay || cardEntityP1.isDead())
            {
                if (selectSkillAlly2 || cardEntityP2 == null || cardEntityP2.boolChargeAttack || cardEntityP2.boolNegatePlay || cardEntityP2.isDead())
                {
                    if (selectSkillAlly3 || cardEntityP3 == null || cardEntityP3.boolChargeAttack || cardEntityP3.boolNegatePlay ||
                        cardEntityP3.isDead())
                    {
                        changeCardGamePhase(CardGamePhase.order);
                    }
                }
            }
        }
        else
        {
            showMessage("ADVERTENCIA", "Debe seleccionar minimo una carta!.");
        }
    }

    /// <summary>
    /// This removes the selection arrow under each enemy card and clears its flag. A card without
    /// an arrow only has its flag cleared.
    /// </summary>
    private void deselectEnemies()
    {
        // Instantiate names copies with a "(Clone)" suffix, so the arrow is found by that name.
        // Transform.Find returns only the first match, and Destroy takes effect at the end of the
        // frame.
        var arrow1 = cubeCardEnemy1.transform.Find("pointCreation").gameObject.transform.Find("pnlEnemyArrow(Clone)");
        if (arrow1 != null)
        {
            Destroy(arrow1.gameObject);
        }

        selectEnemy1 = false;

        var arrow2 = cubeCardEnemy2.transform.Find("pointCreation").gameObject.transform.Find("pnlEnemyArrow(Clone)");
        if (arrow2 != null)
        {
            Destroy(arrow2.gameObject);
        }

        selectEnemy2 = false;

        var arrow3 = cubeCardEnemy3.transform.Find("pointCreation").gameObject.transform.Find("pnlEnemyArrow(Clone)");
        if (arrow3 != null)
        {
            Destroy(arrow3.gameObject);
        }

        selectEnemy3 = false;
    }

    /// <summary>
    /// This does the same for the ally cards, using the player arrow's clone name.
    /// </summary>
    private void deselectAllies()
    {
        var arrowP1 = cubeCardPlayer1.transform.Find("pointCreation").gameObject.transform.Find("pnlPlayerArrow(Clone)");
        if (arrowP1 != null)
        {
            Destroy(arrowP1.gameObject);
        }

        selectAlly1 = false;

        var arrowP2 = cubeCardPlayer2.transform.Find("pointCreation").gameObject.transform.Find("pnlPlayerArrow(Clone)");
        if (arrowP2 != null)
        {
            Destroy(arrowP2.gameObject);
        }

        selectAlly2 = false;

        var arrowP3 = cubeCardPlayer3.transform.Find("pointCreation").gameObject.transform.Find("pnlPlayerArrow(Clone)");
        if (arrowP3 != null)
        {
            Destroy(arrowP3.gameObject);
        }

        selectAlly3 = false;
    }

    /// <summary>
    /// This records the chosen skill and targets for ally slot index (1 to 3), then returns to
    /// skill selection or advances to ordering.
    /// </summary>
    private void acceptSkill(int index, CardSkill cardSkill)
    {
        if (index == 1)
        {
            // Clearing first means reopening the skill for this ally replaces the earlier targets
            // instead of adding to them. Ally and enemy flags are both recorded whatever
            // cardSkill.ally says.
            targetsP1.Clear();
            selectSkillAlly1 = true;
            showAllyStatus(cardEntityP1, cubeCardPlayer1, 1);
            usedCardSkillP1 = cardSkill;
            if (selectAlly1) targetsP1.Add("p1");
            if (selectAlly2) targetsP1.Add("p2");
            if (selectAlly3) targetsP1.Add("p3");
            if (selectEnemy1) targetsP1.Add("e1");
            if (selectEnemy2) targetsP1.Add("e2");
            if (selectEnemy3) targetsP1.Add("e3");
        }
        else if (index == 2)
        {
            targetsP2.Clear();
            selectSkillAlly2 = true;
            showAllyStatus(cardEntityP2, cubeCardPlayer2, 2);
            usedCardSkillP2 = cardSkill;
            if (selectAlly1) targetsP2.Add("p1");
            if (selectAlly2) targetsP2.Add("p2");
            if (selectAlly3) targetsP2.Add("p3");
            if (selectEnemy1) targetsP2.Add("e1");
            if (selectEnemy2) targetsP2.Add("e2");
            if (selectEnemy3) targetsP2.Add("e3");
        }
        else if (index == 3)
        {
            targetsP3.Clear();
            selectSkillAlly3 = true;
            showAllyStatus(cardEntityP3, cubeCardPlayer3, 3);
            usedCardSkillP3 = cardSkill;
            if (selectAlly1) targetsP3.Add("p1");
            if (selectAlly2) targetsP3.Add("p2");
            if (selectAlly3) targetsP3.Add("p3");
            if (selectEnemy1) targetsP3.Add("e1");
            if (selectEnemy2) targetsP3.Add("e2");
            if (selectEnemy3) targetsP3.Add("e3");
        }

        var selectTargetsCount = 0;
        if (cardSkill.ally)
        {
            if (selectAlly1) selectTargetsCount++;
            if (selectAlly2) selectTargetsCount++;
            if (selectAlly3) selectTargetsCount++;
        }
        else
        {
            if (selectEnemy1) selectTargetsCount++;
            if (selectEnemy2) selectTargetsCount++;
            if (selectEnemy3) selectTargetsCount++;
        }

        selectAllies = true;
        deselectEnemies();
        Destroy(pnlConfirmSkill);
        changeCamera(cameraPlayer);
        gamePhase = CardGamePhase.selectSkill;
        Debug.Log("PHASE: SELECT SKILL");
        // This is the same completion test as after using an item. The phase stays on skill
        // selection until all three slots pass.
        if (selectSkillAlly1 || cardEntityP1 == null || cardEntityP1.boolChargeAttack ||
            cardEntityP1.boolNegatePlay || cardEntityP1.isDead())
        {
            if (selectSkillAlly2 || cardEntityP2 == null || cardEntityP2.boolChargeAttack ||
                cardEntityP2.boolNegatePlay || cardEntityP2.isDead())
            {
                if (selectSkillAlly3 || cardEntityP3 == null || cardEntityP3.boolChargeAttack ||
                    cardEntityP3.boolNegatePlay || cardEntityP3.isDead())
                {
                    changeCardGamePhase(CardGamePhase.order);
                }
            }
        }
    }

    /// <summary>
    /// Targeting is switched off on both sides while the turn order is computed and shown from the
    /// main camera.
    /// </summary>
    private void orderPhase()
    {
        selectAllies = false;
        selectEnemys = false;
        changeCamera(cameraMain);
        StartCoroutine(showOrderMessage());
        showOrder();
    }

    /// <summary>
    /// This recomputes every living entity's speed, sorts the entities into listTurns, stores each
    /// one's 1-based order, and writes that number onto its status panel.
    /// </summary>
    public void showOrder()
    {
        listTurns = new List<string>();
        var count = 0;
        var list = new List<CardEntity>();
        // Missing or dead entities are left out of the turn list and keep whatever order value
        // they held before.
        if (cardEntityP1 != null && !cardEntityP1.isDead())
        {
            if (cardEntityP1.boolNegativeSpeed)
            {
                // A negative-speed effect replaces the whole calculation, and the down and up
                // modifiers are ignored while it is set.
                cardEntityP1.setSpeed(cardEntityP1.cantNegativeSpeed);
            }
            else
            {
                // Speed is rebuilt from the base of 4 on every call, so modifiers from earlier
                // rounds never accumulate. Both modifiers are added, so a slowdown has to carry a
                // negative value. For example, down -1 and up +2 give 4 - 1 + 2 = 5.
                cardEntityP1.setSpeed(4);
                if (cardEntityP1.boolDownSpeed)
                {
                    cardEntityP1.setSpeed(cardEntityP1.getSpeed() + cardEntityP1.cantDownSpeed);
                }

                if (cardEntityP1.boolUpSpeed)
                {
                    cardEntityP1.setSpeed(cardEntityP1.getSpeed() + cardEntityP1.cantUpSpeed);
                }
            }

            list.Add(cardEntityP1);
        }

        if (cardEntityP2 != null && !cardEntityP2.isDead())
        {
            if (cardEntityP2.boolNegativeSpeed)
            {
                cardEntityP2.setSpeed(cardEntityP2.cantNegativeSpeed);
            }
            else
            {
                cardEntityP2.setSpeed(4);
                if (cardEntityP2.boolDownSpeed)
                {
                    cardEntityP2.setSpeed(cardEntityP2.getSpeed() + cardEntityP2.cantDownSpeed);
                }

                if (cardEntityP2.boolUpSpeed)
                {
                    cardEntityP2.setSpeed(cardEntityP2.getSpeed() + cardEntityP2.cantUpSpeed);
                }
            }

            list.Add(cardEntityP2);
        }

        if (cardEntityP3 != null && !cardEntityP3.isDead())
        {
            if (cardEntityP3.boolNegativeSpeed)
            {
                cardEntityP3.setSpeed(cardEntityP3.cantNegativeSpeed);
            }
            else
            {
                cardEntityP3.setSpeed(4);
                if (cardEntityP3.boolDownSpeed)
                {
                    cardEntityP3.setSpeed(cardEntityP3.getSpeed() + cardEntityP3.cantDownSpeed);
                }

                if (cardEntityP3.boolUpSpeed)
                {
                    cardEntityP3.setSpeed(cardEntityP3.getSpeed() + cardEntityP3.cantUpSpeed);
                }
            }

            list.Add(cardEntityP3);
        }

        if (cardEntityE1 != null && !cardEntityE1.isDead())
        {
            if (cardEntityE1.boolNegativeSpeed)
            {
                cardEntityE1.setSpeed(cardEntityE1.cantNegativeSpeed);
            }
            else
            {
                cardEntityE1.setSpeed(4);
                if (cardEntityE1.boolDownSpeed)
                {
                    cardEntityE1.setSpeed(cardEntityE1.getSpeed() + cardEntityE1.cantDownSpeed);
                }

                if (cardEntityE1.boolUpSpeed)
                {
                    cardEntityE1.setSpeed(cardEntityE1.getSpeed() + cardEntityE1.cantUpSpeed);
                }
            }

            list.Add(cardEntityE1);
        }

        if (cardEntityE2 != null && !cardEntityE2.isDead())
        {
            if (cardEntityE2.boolNegativeSpeed)
            {
                cardEntityE2.setSpeed(cardEntityE2.cantNegativeSpeed);
            }
            else
            {
                cardEntityE2.setSpeed(4);
                if (cardEntityE2.boolDownSpeed)
                {
                    cardEntityE2.setSpeed(cardEntityE2.getSpeed() + cardEntityE2.cantDownSpeed);
                }

                if (cardEntityE2.boolUpSpeed)
                {
                    cardEntityE2.setSpeed(cardEntityE2.getSpeed() + cardEntityE2.cantUpSpeed);
                }
            }

            list.Add(cardEntityE2);
        }

        if (cardEntityE3 != null && !cardEntityE3.isDead())
        {
            if (cardEntityE3.boolNegativeSpeed)
            {
                cardEntityE3.setSpeed(cardEntityE3.cantNegativeSpeed);
            }
            else
            {
                cardEntityE3.setSpeed(4);
                if (cardEntityE3.boolDownSpeed)
                {
                    cardEntityE3.setSpeed(cardEntityE3.getSpeed() + cardEntityE3.cantDownSpeed);
                }

                if (cardEntityE3.boolUpSpeed)
                {
                    cardEntityE3.setSpeed(cardEntityE3.getSpeed() + cardEntityE3.cantUpSpeed);
                }
            }

            list.Add(cardEntityE3);
        }

        // The comparer sorts ascending, so the lowest speed gets turn 1. For example, speeds 2, 4
        // and 5 become orders 1, 2 and 3. List.Sort is not stable, so entities with equal speed
        // can come out in either relative order.
        list.Sort((p1, p2) => p1.getSpeed().CompareTo(p2.getSpeed()));
        Debug.Log("ORDENANDO");
        var orderCount = 0;
        foreach (CardEntity cardEntity in list)
        {
            orderCount++;
            // listTurns holds entity codes in turn order and is rebuilt from empty on each call.
            listTurns.Add(cardEntity.getCode());
            switch (cardEntity.getCode())
            {
                case "p1":
                    cardEntityP1.setOrder(orderCount);
                    break;
                case "p2":
                    cardEntityP2.setOrder(orderCount);
                    break;
                case "p3":
                    cardEntityP3.setOrder(orderCount);
                    break;
                case "e1":
                    cardEntityE1.setOrder(orderCount);
                    break;
                case "e2":
                    cardEntityE2.setOrder(orderCount);
                    break;
                case "e3":
                    cardEntityE3.setOrder(orderCount);
                    break;
            }

            Debug.Log("ORDENANDO " + cardEntity.getCode() + " " + orderCount);
        }

        if (cardEntityP1 != null && !cardEntityP1.isDead())
        {
            // The status panel is looked up by its clone name. If none is attached, the order is
            // stored but not displayed.
            var arrowGreenP1 = cubeCardPlayer1.transform.Find("pointCreation").gameObject.transform
                .Find("pnlCharacterStatus(Clone)");
            if (arrowGreenP1 != null)
            {
                var pnlCharacterStatus = arrowGreenP1.gameObject;
                pnlCharacterStatus.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(true);
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(true);
                count++;
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.GetComponent<TextMesh>().text =
                    cardEntityP1.getOrder() + "";
                // The attribute icon is set only when the entity has a card.
                if (cardEntityP1.getCard() != null)
                {
                    pnlCharacterStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>()
                        .sprite = cardEntityP1.getCard().cardAttribute.spriteBase;
                }
            }
        }

        if (cardEntityP2 != null && !cardEntityP2.isDead())
        {
            var arrowGreenP2 = cubeCardPlayer2.transform.Find("pointCreation").gameObject.transform
                .Find("pnlCharacterStatus(Clone)");
            if (arrowGreenP2 != null)
            {
                var pnlCharacterStatus = arrowGreenP2.gameObject;
                pnlCharacterStatus.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(true);
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(true);
                count++;
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.GetComponent<TextMesh>().text =
                    cardEntityP2.getOrder() + "";
                if (cardEntityP2.getCard() != null)
                {
                    pnlCharacterStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>()
                        .sprite = cardEntityP2.getCard().cardAttribute.spriteBase;
                }
            }
        }

        if (cardEntityP3 != null && !cardEntityP3.isDead())
        {
            var arrowGreenP3 = cubeCardPlayer3.transform.Find("pointCreation").gameObject.transform
                .Find("pnlCharacterStatus(Clone)");
            if (arrowGreenP3 != null)
            {
                var pnlCharacterStatus = arrowGreenP3.gameObject;
                pnlCharacterStatus.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(true);
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(true);
                count++;
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.GetComponent<TextMesh>().text =
                    cardEntityP3.getOrder() + "";
                if (cardEntityP3.getCard() != null)
                {
                    pnlCharacterStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>()
                        .sprite = cardEntityP3.getCard().cardAttribute.spriteBase;
                }
            }
        }

        if (cardEntityE1 != null && !cardEntityE1.isDead())
        {
            var arrowGreenE1 =
                cubeCardEnemy1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");
            if (arrowGreenE1 != null)
            {
                var pnlCharacterStatus = arrowGreenE1.gameObject;
                pnlCharacterStatus.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(true);
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(true);
                count++;
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.GetComponent<TextMesh>().text =
                    cardEntityE1.getOrder() + "";
                if (cardEntityE1.getCard() != null)
                {
                    pnlCharacterStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>()
                        .sprite = cardEntityE1.getCard().cardAttribute.spriteBase;
                }
            }
        }

        if (cardEntityE2 != null && !cardEntityE2.isDead())
        {
            var arrowGreenE2 =
                cubeCardEnemy2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");
            if (arrowGreenE2 != null)
            {
                var pnlCharacterStatus = arrowGreenE2.gameObject;
                pnlCharacterStatus.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(true);
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(true);
                count++;
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.GetComponent<TextMesh>().text =
                    cardEntityE2.getOrder() + "";
                if (cardEntityE2.getCard() != null)
                {
                    pnlCharacterStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>()
                        .sprite = cardEntityE2.getCard().cardAttribute.spriteBase;
                }
            }
        }

        if (cardEntityE3 != null && !cardEntityE3.isDead())
        {
            var arrowGreenE3 =
                cubeCardEnemy3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");
            if (arrowGreenE3 != null)
            {
                var pnlCharacterStatus = arrowGreenE3.gameObject;
                pnlCharacterStatus.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(true);
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(true);
                count++;
                pnlCharacterStatus.GetComponent<Transform>().Find("txtOrder").gameObject.GetComponent<TextMesh>().text =
                    cardEntityE3.getOrder() + "";
                if (cardEntityE3.getCard() != null)
                {
                    pnlCharacterStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>()
                        .sprite = cardEntityE3.getCard().cardAttribute.spriteBase;
                }
            }
        }
    }
}
