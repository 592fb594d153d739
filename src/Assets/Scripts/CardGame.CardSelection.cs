/*
 * Builds the card-selection screens for a three-slot setup phase: a filtered list of the player's
 * cards, a details popup, and three slots whose combined weight may not exceed 12. filterAttribute
 * rebuilds the list inside pnlChangeCard from listCardsPlayer. It leaves out cards already placed
 * in any slot. Clicking an active card calls selectCard, and its details button calls
 * showCardDetails. selectCard uses setPhaseCardPlayerNumber to pick slot 1, 2 or 3, checks the
 * weight cap, fills the slot with a new CardEntity and a card prefab, and then closes
 * pnlChangeCard. changeCurrentPlayerWeight recomputes currentPlayerWeight from cardEntityP1 to
 * cardEntityP3 and redraws the twelve weight indicators on pnlSetPhase.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// Opens a popup for one card: it loads the details prefab, fills its text, images, weight
    /// pips, stars and one row per skill, and wires three tab buttons and a close button. The
    /// instance is kept in the pnlCardDetails field.
    /// </summary>
    private void showCardDetails(Card card)
    {
        // Resources.Load resolves the path inside a Resources folder. If nothing is found there,
        // the `as GameObject` cast yields null.
        GameObject cardDetailsInst = Resources.Load("prefabs/CardGame/pnlCardDetails") as GameObject;
        pnlCardDetails = Instantiate(cardDetailsInst, cnvCardGame.transform.position, Quaternion.identity);
        // SetParent with one argument keeps the world position. The scale is reset right after so
        // that parenting under the canvas does not change the popup's size.
        pnlCardDetails.transform.SetParent(cnvCardGame.transform);
        pnlCardDetails.transform.localScale = new Vector3(1f, 1f, 1f);

        // Skill rows are created later under this nested ScrollRect content object
        // (pnlSkills/pnlSkillsViewport/pnlSkillsContent), so the list can scroll.
        GameObject pnlSkillsContent = pnlCardDetails.GetComponent<Transform>().Find("pnlSkills").gameObject.GetComponent<Transform>().Find("pnlSkillsViewport").gameObject
            .GetComponent<Transform>().Find("pnlSkillsContent").gameObject;

        pnlCardDetails.GetComponent<Transform>().Find("lblCardName").gameObject.GetComponent<Text>().text = card.name;
        pnlCardDetails.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = card.code;
        pnlCardDetails.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = card.spritePortrait;

        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("txtAttack").gameObject.GetComponent<Text>().text = card.attack.ToString() ?? "";
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("txtLife").gameObject.GetComponent<Text>().text = card.life.ToString() ?? "";
        // The attribute panel shows the card's own attribute icon and name. Each skill row shows
        // the attribute found from that skill's own code.
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("imgIconAtt").gameObject.GetComponent<Image>().sprite = card.cardAttribute.spriteBase;
        pnlCardDetails.GetComponent<Transform>().Find("pnlAtt").Find("lblAtt").gameObject.GetComponent<Text>().text = card.cardAttribute.name;

        pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("lblDescription").gameObject.GetComponent<Text>().text = card.description ?? "";
        pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("lblNumber").gameObject.GetComponent<Text>().text = card.code ?? "";
        pnlCardDetails.GetComponent<Transform>().Find("pnlDes").Find("lblCode").gameObject.GetComponent<Text>().text = card.codeClaim ?? "";

        // Turns on the pips pnlWeight1 through pnlWeight{weight}; for example, weight 3 enables
        // pnlWeight1, pnlWeight2 and pnlWeight3. Transform.Find returns null for a child that does
        // not exist, so a weight larger than the prefab's pip count throws when the loop reaches
        // .gameObject.
        for (int i = 1; i <= card.weight; i++)
        {
            pnlCardDetails.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + i).gameObject.SetActive(true);
        }

        // Rarity N turns on star1 through starN for N from 1 to 5. Any other value, including 0,
        // matches no case and leaves every star in its prefab state.
        switch (card.rarity)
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

        // The skill-row prefab is loaded once, before the loop, and each skill gets its own
        // instance from it.
        GameObject pnlSkillInst = Resources.Load("prefabs/CardGame/pnlSkill") as GameObject;

        for (int i = 0; i < card.cardSkills.Count; i++)
        {
            if (card.cardSkills.Count > i)
            {
                GameObject skillInst = Instantiate(pnlSkillInst, pnlSkillsContent.transform.position, Quaternion.identity);
                // Passing false keeps the prefab's local position and rotation relative to the
                // content object, so the content's layout places the row. Passing true would keep
                // the world position it was spawned at instead.
                skillInst.transform.SetParent(pnlSkillsContent.transform, false);
                skillInst.transform.localScale = new Vector3(1f, 1f, 1f);
                skillInst.GetComponent<Transform>().Find("txtSkillName").gameObject.GetComponent<Text>().text = card.cardSkills[i].name;
                skillInst.GetComponent<Transform>().Find("txtSkillDamage").gameObject.GetComponent<Text>().text = card.cardSkills[i].damage.ToString() ?? "";
                skillInst.GetComponent<Transform>().Find("txtSkillHeal").gameObject.GetComponent<Text>().text = card.cardSkills[i].heal.ToString() ?? "";
                // The ally flag is shown as the literal words "Si" or "No", not as a bool.
                skillInst.GetComponent<Transform>().Find("txtAlly").gameObject.GetComponent<Text>().text = card.cardSkills[i].ally == true ? "Si" : "No";
                skillInst.GetComponent<Transform>().Find("txtObjs").gameObject.GetComponent<Text>().text = card.cardSkills[i].targets.ToString() ?? "";
                skillInst.GetComponent<Transform>().Find("txtEnergy").gameObject.GetComponent<Text>().text = card.cardSkills[i].energy.ToString() ?? "";
                skillInst.GetComponent<Transform>().Find("txtSkillDetails").gameObject.GetComponent<Text>().text = card.cardSkills[i].description ?? "";
                // The icon comes from the attribute that GameManager returns for the skill's
                // attributeCode. The next line reads spriteBase from that result without a null
                // check.
                CardAttribute cardAtt = GameManager.sharedInstance.getAttribute(card.cardSkills[i].attributeCode);
                skillInst.GetComponent<Transform>().Find("spriteSkillType").gameObject.GetComponent<Image>().sprite = cardAtt.spriteBase;

                // The effect labels are only overwritten when an effect object exists. Otherwise
                // the prefab's default text stays visible.
                if (card.cardSkills[i].myEffect != null)
                {
                    skillInst.GetComponent<Transform>().Find("txtOwnEffect").gameObject.GetComponent<Text>().text = card.cardSkills[i].myEffect.description;
                }

                if (card.cardSkills[i].obEffect != null)
                {
                    skillInst.GetComponent<Transform>().Find("txtObjEffect").gameObject.GetComponent<Text>().text = card.cardSkills[i].obEffect.description;
                }


            }
        }

        // These are tab buttons. Each one shows exactly one of pnlAtt, pnlDes and pnlSkills and
        // hides the other two. The listeners go on the freshly created popup, so they do not pile
        // up across openings.
        pnlCardDetails.GetComponent<Transform>().Find("btnAtt").GetComponent<Button>().onClick.AddListener(() =>
        {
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

        // The lambda reads the pnlCardDetails field when the button is clicked, so it destroys
        // whatever panel that field holds at that moment.
        pnlCardDetails.GetComponent<Transform>().Find("btnClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlCardDetails);
        });
    }

    /// <summary>
    /// Rebuilds the card list in pnlChangeCard, keeping only cards of one attribute. Index 0 means
    /// no filter. Indexes 1 to 7 map to GameManager's normal, fire, thunder, aqua, rock, skull and
    /// star attributes. Any other index also leaves att null, which shows every card. The method
    /// does nothing while pnlChangeCard is null.
    /// </summary>
    private void filterAttribute(int indexAtt)
    {
        Debug.Log("filter");
        if (pnlChangeCard != null)
        {
            CardAttribute att = null;
            if (indexAtt == 0)
            {
                att = null;
            }
            else if (indexAtt == 1)
            {
                att = GameManager.sharedInstance.attributeNormal;
            }
            else if (indexAtt == 2)
            {
                att = GameManager.sharedInstance.attributeFire;
            }
            else if (indexAtt == 3)
            {
                att = GameManager.sharedInstance.attributeThunder;
            }
            else if (indexAtt == 4)
            {
                att = GameManager.sharedInstance.attributeAqua;
            }
            else if (indexAtt == 5)
            {
                att = GameManager.sharedInstance.attributeRock;
            }
            else if (indexAtt == 6)
            {
                att = GameManager.sharedInstance.attributeSkull;
            }
            else if (indexAtt == 7)
            {
                att = GameManager.sharedInstance.attributeStar;
            }

            // This is the ScrollRect content object
            // (ListCardScrollView/ListCardViewport/ListCardContent) that holds one card prefab per
            // listed card.
            GameObject pnlListCardsContenct = pnlChangeCard.GetComponent<Transform>().Find("ListCardScrollView").gameObject.GetComponent<Transform>().Find("ListCardViewport").gameObject
                .GetComponent<Transform>().Find("ListCardContent").gameObject;

            // Destroy is deferred until the end of the frame, so this loop can walk the children
            // while marking them. The old entries are only gone from the hierarchy on the next
            // frame, after the new ones have already been added.
            foreach (Transform child in pnlListCardsContenct.transform)
            {
                Destroy(child.gameObject);
            }

            for (int i = 0; i < listCardsPlayer.Count; i++)
            {
                if (listCardsPlayer[i] != null)
                {
                    // Attributes are compared by reference against GameManager's instances. A card
                    // passes when it holds that same object, or when there is no filter.
                    if (listCardsPlayer[i].cardAttribute == att || att == null)
                    {
                        // These three checks hide any card whose code equals the card already in
                        // slot 1, 2 or 3. A card placed in one slot therefore cannot be offered
                        // for another. Slots that are empty, or whose entity has no card, hide
                        // nothing.
                        if (cardEntityP1 != null && cardEntityP1.getCard() != null && cardEntityP1.getCard().code.Equals(listCardsPlayer[i].code))
                        {
                            continue;
                        }

                        if (cardEntityP2 != null && cardEntityP2.getCard() != null && cardEntityP2.getCard().code.Equals(listCardsPlayer[i].code))
                        {
                            continue;
                        }

                        if (cardEntityP3 != null && cardEntityP3.getCard() != null && cardEntityP3.getCard().code.Equals(listCardsPlayer[i].code))
                        {
                            continue;
                        }

                        // A C# for-loop variable is shared by every iteration. Capturing i
                        // directly would make each button use listCardsPlayer.Count when clicked,
                        // so each lambda captures its own copy of the index instead.
                        int iLocal = i;
                        GameObject cardInst = Instantiate(pnlCardPrefab, pnlListCardsContenct.transform.position, Quaternion.identity);
                        cardInst.transform.SetParent(pnlListCardsContenct.transform, false);
                        cardInst.transform.localScale = new Vector3(1f, 1f, 1f);

                        cardInst.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = listCardsPlayer[i].code;
                        cardInst.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = listCardsPlayer[i].name;
                        cardInst.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = listCardsPlayer[i].attack.ToString() ?? "";
                        cardInst.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = listCardsPlayer[i].life.ToString() ?? "";
                        cardInst.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = listCardsPlayer[i].cardAttribute.spriteBase;
                        cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = listCardsPlayer[i].spritePortrait;
                        for (int j = 1; j <= listCardsPlayer[i].weight; j++)
                        {
                            cardInst.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + j).gameObject.SetActive(true);
                        }

                        // The portrait image's Button is the selection target. The separate
                        // btnDetails button always opens the details popup.
                        Button btn = cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Button>();
                        cardInst.GetComponent<Transform>().Find("btnDetails").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            Debug.Log(iLocal);
                            showCardDetails(listCardsPlayer[iLocal]);
                        });

                        // Only active cards get a select listener. Inactive cards show the
                        // pnlDefeated overlay and cannot be chosen, but their details can still be
                        // opened.
                        if (listCardsPlayer[i].active == true)
                        {
                            btn.onClick.AddListener(() => { Debug.Log(iLocal); selectCard(listCardsPlayer[iLocal]); });
                        }
                        else
                        {
                            cardInst.GetComponent<Transform>().Find("pnlDefeated").gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places cardSelected into the slot named by setPhaseCardPlayerNumber. The three branches
    /// differ only in the slot entity, the "p1"/"p2"/"p3" tag, the imgPlayerCardN holder and the
    /// number passed to changeCard.
    /// </summary>
    private void selectCard(Card cardSelected)
    {
        if (setPhaseCardPlayerNumber == 1)
        {
            // First recompute the total from all slots, then subtract this slot's current card, so
            // that a replacement is weighed against the other two slots only. For example, with
            // slots at 4, 5 and 2, replacing slot 1 gives 11 - 4 = 7. A weight-6 card makes 13 and
            // is refused, while a weight-5 card makes exactly 12 and is accepted, because the test
            // is > 12.
            changeCurrentPlayerWeight();

            if (cardEntityP1 != null && cardEntityP1.getCard() != null)
            {
                currentPlayerWeight -= cardEntityP1.getCard().weight;
            }

            if (currentPlayerWeight + cardSelected.weight > 12)
            {
                showMessage("ADVERTENCIA", "No puede seleccionar esta carta, ha sobrepasado la energia maxima.");
                // Returning here skips the Destroy at the end, so the card list stays open for
                // another choice.
                return;
            }

            // The slot gets a new CardEntity built from the chosen card. "p1" is the tag passed to
            // Init for this slot.
            cardEntityP1 = new CardEntity();
            cardEntityP1.Init(cardSelected, "p1");
            GameObject pnlP1 = pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard1").gameObject;


            GameObject cardInst = Instantiate(pnlCardPrefab, pnlP1.transform.position, Quaternion.identity);
            // With true, the world position is kept. Because the instance was spawned at the
            // holder's position, it sits on the slot.
            cardInst.transform.SetParent(pnlP1.transform, true);
            cardInst.transform.localScale = new Vector3(1f, 1f, 1f);

            cardInst.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = cardSelected.code;
            cardInst.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = cardSelected.name;
            cardInst.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = cardSelected.attack.ToString() ?? "";
            cardInst.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = cardSelected.life.ToString() ?? "";
            cardInst.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = cardSelected.cardAttribute.spriteBase;
            cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = cardSelected.spritePortrait;
            for (int i = 1; i <= cardSelected.weight; i++)
            {
                cardInst.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + i).gameObject.SetActive(true);
            }

            // This second recompute counts the newly placed card. It sets currentPlayerWeight back
            // to the full total and redraws the indicators; the subtraction above was only used
            // for the cap check.
            changeCurrentPlayerWeight();
            // Clicking the placed card calls changeCard with this slot's number. The details
            // button is hidden on slot cards.
            cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Button>().onClick.AddListener(() => { changeCard(1); });
            cardInst.GetComponent<Transform>().Find("btnDetails").gameObject.SetActive(false);

        }
        else if (setPhaseCardPlayerNumber == 2)
        {
            // Slot 2 follows the same steps as slot 1, using cardEntityP2, the tag "p2" and
            // imgPlayerCard2. It also logs the total before checking the cap.
            changeCurrentPlayerWeight();

            if (cardEntityP2 != null && cardEntityP2.getCard() != null)
            {
                currentPlayerWeight -= cardEntityP2.getCard().weight;
            }

            int totalWeight = currentPlayerWeight + cardSelected.weight;
            Debug.Log("ENERGIA " + totalWeight);
            if (totalWeight > 12)
            {
                showMessage("ADVERTENCIA", "No puede seleccionar esta carta, ha sobrepasado la energia maxima.");
                return;
            }
            cardEntityP2 = new CardEntity();
            cardEntityP2.Init(cardSelected, "p2");
            GameObject pnlP2 = pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard2").gameObject;


            GameObject cardInst = Instantiate(pnlCardPrefab, pnlP2.transform.position, Quaternion.identity);
            cardInst.transform.SetParent(pnlP2.transform, true);
            cardInst.transform.localScale = new Vector3(1f, 1f, 1f);

            cardInst.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = cardSelected.code;
            cardInst.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = cardSelected.name;
            cardInst.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = cardSelected.attack.ToString() ?? "";
            cardInst.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = cardSelected.life.ToString() ?? "";
            cardInst.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = cardSelected.cardAttribute.spriteBase;
            cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = cardSelected.spritePortrait;
            for (int i = 1; i <= cardSelected.weight; i++)
            {
                cardInst.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + i).gameObject.SetActive(true);
            }

            changeCurrentPlayerWeight();
            // The slot-2 card reopens its own slot through changeCard(2).
            cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Button>().onClick.AddListener(() => { changeCard(2); });
            cardInst.GetComponent<Transform>().Find("btnDetails").gameObject.SetActive(false);
        }
        else if (setPhaseCardPlayerNumber == 3)
        {
            // Slot 3 follows the same steps, using cardEntityP3, the tag "p3" and imgPlayerCard3.
            changeCurrentPlayerWeight();

            if (cardEntityP3 != null && cardEntityP3.getCard() != null)
            {
                currentPlayerWeight -= cardEntityP3.getCard().weight;
            }

            int totalWeight = currentPlayerWeight + cardSelected.weight;
            Debug.Log("ENERGIA " + totalWeight);
            if (totalWeight > 12)
            {
                showMessage("ADVERTENCIA", "No puede seleccionar esta carta, ha sobrepasado la energia maxima.");
                return;
            }
            cardEntityP3 = new CardEntity();
            cardEntityP3.Init(cardSelected, "p3");
            GameObject pnlP3 = pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard3").gameObject;


            GameObject cardInst = Instantiate(pnlCardPrefab, pnlP3.transform.position, Quaternion.identity);
            cardInst.transform.SetParent(pnlP3.transform, true);
            cardInst.transform.localScale = new Vector3(1f, 1f, 1f);

            cardInst.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = cardSelected.code;
            cardInst.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = cardSelected.name;
            cardInst.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = cardSelected.attack.ToString() ?? "";
            cardInst.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = cardSelected.life.ToString() ?? "";
            cardInst.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = cardSelected.cardAttribute.spriteBase;
            cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = cardSelected.spritePortrait;
            for (int i = 1; i <= cardSelected.weight; i++)
            {
                cardInst.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + i).gameObject.SetActive(true);
            }

            changeCurrentPlayerWeight();
            // The slot-3 card reopens its own slot through changeCard(3).
            cardInst.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Button>().onClick.AddListener(() => { changeCard(3); });
            cardInst.GetComponent<Transform>().Find("btnDetails").gameObject.SetActive(false);
        }

        // This runs after any successful placement. It also runs when setPhaseCardPlayerNumber is
        // not 1, 2 or 3, which closes the list without placing anything.
        Destroy(pnlChangeCard);
    }

    /// <summary>
    /// Sums the weights of the cards in the three slots, counting an empty slot or a card-less
    /// entity as 0. The sum goes into currentPlayerWeight, and the indicator row shows it. For
    /// example, slots of 3 and 4 with slot 3 empty give 7, and weight1 to weight7 are shown.
    /// </summary>
    private void changeCurrentPlayerWeight()
    {
        int weight = 0;
        if (cardEntityP1 != null && cardEntityP1.getCard() != null)
        {
            weight += cardEntityP1.getCard().weight;
        }

        if (cardEntityP2 != null && cardEntityP2.getCard() != null)
        {
            weight += cardEntityP2.getCard().weight;
        }

        if (cardEntityP3 != null && cardEntityP3.getCard() != null)
        {
            weight += cardEntityP3.getCard().weight;
        }

        currentPlayerWeight = weight;

        // All twelve indicators are hidden first so that a lower total after a replacement leaves
        // no stale ones lit. The loop below then lights weight1 through weight{total}.
        Transform pnlWeight = pnlSetPhase.transform.Find("pnlWeight").transform;
        pnlWeight.Find("weight1").gameObject.SetActive(false);
        pnlWeight.Find("weight2").gameObject.SetActive(false);
        pnlWeight.Find("weight3").gameObject.SetActive(false);
        pnlWeight.Find("weight4").gameObject.SetActive(false);
        pnlWeight.Find("weight5").gameObject.SetActive(false);
        pnlWeight.Find("weight6").gameObject.SetActive(false);
        pnlWeight.Find("weight7").gameObject.SetActive(false);
        pnlWeight.Find("weight8").gameObject.SetActive(false);
        pnlWeight.Find("weight9").gameObject.SetActive(false);
        pnlWeight.Find("weight10").gameObject.SetActive(false);
        pnlWeight.Find("weight11").gameObject.SetActive(false);
        pnlWeight.Find("weight12").gameObject.SetActive(false);

        // selectCard keeps the total at 12 or less, so weight12 is the highest indicator this loop
        // looks up. A larger total would make Find return null and the call on it throw.
        for (int j = 1; j <= weight; j++)
        {
            pnlWeight.Find("weight" + j).gameObject.SetActive(true);
        }

    }


}
