/*
 * Runs the card battle's phase flow and the slot-based setup screen for the player's three cards.
 * changeCardGamePhase stores the new phase, updates the phase label and dispatches to a per-phase
 * method. In the set phase, setPhase builds the setup panel and fills the enemy slots from
 * listCardsEnemy. It also wires each player slot button to changeCard, which lists the player's
 * unused cards. Accepting passes through changeCardAccept and a timed turn banner before the game
 * moves to the init phase. selectAlly and the two status methods find children by name under each
 * player cube's pointCreation object, so those child names in the prefabs must match the strings
 * used here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// Toggles whether the ally in slot index (1 to 3) is targeted, adding or removing an arrow
    /// marker above that slot's cube. Deselecting is always allowed, but a new selection is refused
    /// once the number of selected allies reaches contMaxAllyTargets. For example, with a limit of
    /// 2 and allies 1 and 3 already selected, selectAlly(2) changes nothing. Any other index
    /// changes nothing, and the result is false on every path.
    /// </summary>
    private bool selectAlly(int index)
    {
        var exit = false;

        // Counted before any change, so the limit check below compares against the selection as it
        // stood on entry.
        int countTargetsLocal = 0;

        if (selectAlly1) countTargetsLocal++;
        if (selectAlly2) countTargetsLocal++;
        if (selectAlly3) countTargetsLocal++;

        if (index == 1)
        {            

            if (selectAlly1)
            {
                // The arrow is found by the name Unity gives an instantiated copy of the prefab,
                // so it must have been created by the select branch of this method and kept under
                // pointCreation.
                Transform sphere = cubeCardPlayer1.transform.Find("pointCreation").gameObject.transform.Find("pnlPlayerArrow(Clone)");

                if (sphere != null)
                {
                    GameObject.Destroy(sphere.gameObject);
                }

                selectAlly1 = false;
            }
            else
            {
                if (countTargetsLocal < contMaxAllyTargets)
                {
                    GameObject pos = cubeCardPlayer1.transform.Find("pointCreation").gameObject;
                    GameObject pnlTempCard = Instantiate(pnlPlayerArrowPrefab, pos.transform.position, Quaternion.identity);
                    // Parented with worldPositionStays true so it keeps the spawn position, then
                    // raised one unit along world up so it sits above the card's creation point.
                    pnlTempCard.transform.SetParent(pos.transform, true);
                    pnlTempCard.transform.Translate(0f, 1f, 0f, Space.World);

                    selectAlly1 = true;
                }
            }

            Debug.Log("Ally 1");
        }

        if (index == 2)
        {
            
            if (selectAlly2)
            {
                Transform sphere = cubeCardPlayer2.transform.Find("pointCreation").gameObject.transform.Find("pnlPlayerArrow(Clone)");

                if (sphere != null)
                {
                    GameObject.Destroy(sphere.gameObject);
                }

                selectAlly2 = false;
            }
            else
            {
                if (countTargetsLocal < contMaxAllyTargets)
                {
                    GameObject pos = cubeCardPlayer2.transform.Find("pointCreation").gameObject;
                    GameObject pnlTempCard = Instantiate(pnlPlayerArrowPrefab, pos.transform.position, Quaternion.identity);
                    pnlTempCard.transform.SetParent(pos.transform, true);
                    pnlTempCard.transform.Translate(0f, 1f, 0f, Space.World);

                    selectAlly2 = true;

                    // Ally 2 is logged only when it is newly selected; deselecting it writes no
                    // log, unlike slots 1 and 3.
                    Debug.Log("Ally 2");

                    return exit;
                }
            }
        }

        if (index == 3)
        {
            
            if (selectAlly3)
            {
                Transform sphere = cubeCardPlayer3.transform.Find("pointCreation").gameObject.transform.Find("pnlPlayerArrow(Clone)");

                if (sphere != null)
                {
                    GameObject.Destroy(sphere.gameObject);
                }

                selectAlly3 = false;
            }
            else
            {
                if (countTargetsLocal < contMaxAllyTargets)
                {
                    GameObject pos = cubeCardPlayer3.transform.Find("pointCreation").gameObject;
                    GameObject pnlTempCard = Instantiate(pnlPlayerArrowPrefab, pos.transform.position, Quaternion.identity);
                    pnlTempCard.transform.SetParent(pos.transform, true);
                    pnlTempCard.transform.Translate(0f, 1f, 0f, Space.World);

                    selectAlly3 = true;
                }
            }         

            Debug.Log("Ally 3");
        }

        return exit;
    }

    /// <summary>
    /// Writes the status text on the panel under a cube's pointCreation: "Listo" in green when
    /// status is true, otherwise "Espera..." in amber. If the cube has no instantiated status
    /// panel, nothing happens. The attribute icon is refreshed only when cardEntity holds a card.
    /// </summary>
    public void showStatus(CardEntity cardEntity, GameObject cube, bool status)
    {
        Transform status1 = cube.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

        if (status1 != null)
        {
            GameObject pnlCardGameStatus = status1.gameObject;         
            string messageStatus = "";

            if (status)
            {
                messageStatus = "Listo";
                pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().color = new Color(0f, 1f, 0.22f);
            }
            else
            {
                pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().color = new Color(1f, 0.69f, 0f);

                messageStatus = "Espera...";
            }

            pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().text = messageStatus;

            if(cardEntity!=null && cardEntity.getCard() != null)
            {
                pnlCardGameStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntity.getCard().cardAttribute.spriteBase;
            }
                      
        }        
    }

    /// <summary>
    /// Like showStatus, but the flags come from the slot index: selectSkillAlly1..3 and
    /// cardEntityP1..3 are read, while cardEntity is used only for the attribute icon. The order of
    /// precedence is No Play, then Listo, then Cargando..., then Espera..., so a card that cannot
    /// play shows No Play even when a skill was chosen.
    /// </summary>
    public void showAllyStatus(CardEntity cardEntity, GameObject cube, int index)
    {
        Transform status1 = cube.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

        if (status1 != null)
        {
            GameObject pnlCardGameStatus = status1.gameObject;
            bool selectSkillAllyIndex = false;
            bool isNegatePlay = false;
            bool isChargeAttackt = false;

            // For indexes 1 to 3 the matching cardEntityP field must be non-null, since its flags
            // are read directly. An index outside 1 to 3 leaves all three flags false, which falls
            // through to Espera....
            if (index == 1)
            {
                selectSkillAllyIndex = selectSkillAlly1;

                isNegatePlay = cardEntityP1.boolNegatePlay;
                isChargeAttackt = cardEntityP1.boolChargeAttack;
            }
            else
            if (index == 2)
            {
                selectSkillAllyIndex = selectSkillAlly2;

                isNegatePlay = cardEntityP2.boolNegatePlay;
                isChargeAttackt = cardEntityP2.boolChargeAttack;
            }
            else
            if (index == 3)
            {
                selectSkillAllyIndex = selectSkillAlly3;

                isNegatePlay = cardEntityP3.boolNegatePlay;
                isChargeAttackt = cardEntityP3.boolChargeAttack;
            }

            string messageStatus = "";

            if (isNegatePlay)
            {
                messageStatus = "No Play";
                pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().color = new Color(1f, 1f, 0.22f);
            } else if (selectSkillAllyIndex)
            {
                messageStatus = "Listo";
                pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().color = new Color(0f, 1f, 0.22f);
            }
            else if(isChargeAttackt)
            {
                pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().color = new Color(1f, 0.69f, 0f);

                messageStatus = "Cargando...";
            }
            else
            {
                pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().color = new Color(1f, 0.69f, 0f);

                messageStatus = "Espera...";
            }
                
            pnlCardGameStatus.GetComponent<Transform>().Find("txtStatus").gameObject.GetComponent<TextMesh>().text = messageStatus;

            if (cardEntity != null && cardEntity.getCard() != null)
            {
                pnlCardGameStatus.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntity.getCard().cardAttribute.spriteBase;
            }

        }
    }

    /// <summary>
    /// Stores the phase before running its handler, so a handler that calls back into this method,
    /// as showTurnInitialize does to reach init, leaves gamePhase on the latest phase. Win and lose
    /// leave the phase label unchanged, and a value matching no branch is only stored.
    /// </summary>
    public void changeCardGamePhase(CardGamePhase newPhase)
    {
        gamePhase = newPhase;

        if (newPhase == CardGamePhase.set)
        {
            Debug.Log("PHASE: SET");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: SET";
            setPhase();
        }
        else
        if (newPhase == CardGamePhase.change)
        {
            Debug.Log("PHASE: CHANGE");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: CHANGE";
            changePhase();
        }
        else
        if (newPhase == CardGamePhase.init)
        {
            Debug.Log("PHASE: INIT");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: INIT";
            initPhase();
        }
        else
        if (newPhase == CardGamePhase.selectSkill)
        {
            Debug.Log("PHASE: SELECT SKILL");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: SELECT SKILL";
            // The select skill phase switches to the player camera before its handler runs, so the
            // handler starts with that view active.
            changeCamera(cameraPlayer);
            selectSkillPhase();
        }
        else
        if (newPhase == CardGamePhase.selectTarget)
        {
            Debug.Log("PHASE: SELECT TARGET");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: SELECT TARGET";
            selectTargetPhase();
        }
        else
        if (newPhase == CardGamePhase.order)
        {
            Debug.Log("PHASE: ORDER");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: ORDER";
            orderPhase();
        }
        else
        if (newPhase == CardGamePhase.interact)
        {
            Debug.Log("PHASE: INTERACT");
            txtCurrentPhase.GetComponent<Text>().text = "PHASE: INTERACT";
            interactPhase();
        }
        else
        if (newPhase == CardGamePhase.win)
        {
            Debug.Log("PHASE: WIN");
            winPhase();
        }
        else
        if (newPhase == CardGamePhase.lose)
        {
            Debug.Log("PHASE: LOSE");
            losePhase();
        }
    }

    /// <summary>
    /// Builds the set-phase panel from Resources on the card canvas, fills in both names and wires
    /// its buttons. It then places the enemy's cards and starts the set-phase message coroutine.
    /// Each call creates a fresh panel, so listeners are attached once per panel instance.
    /// </summary>
    private void setPhase()
    {
        GameObject pnlSetPhaseTemp = Resources.Load("prefabs/CardGame/pnlSetPhase") as GameObject;
        pnlSetPhase = Instantiate(pnlSetPhaseTemp, cnvCardGame.transform.position, Quaternion.identity);
        pnlSetPhase.transform.SetParent(cnvCardGame.transform);
        // SetParent keeps the world transform by default, so the local scale is adjusted to offset
        // the canvas scale. Resetting it to 1 makes the panel scale with the canvas.
        pnlSetPhase.transform.localScale = new Vector3(1, 1, 1);

        pnlSetPhase.GetComponent<Transform>().Find("txtEnemy").gameObject.GetComponent<Text>().text = enemy.name;
        pnlSetPhase.GetComponent<Transform>().Find("txtPlayer").gameObject.GetComponent<Text>().text = player.fullName;

        Button btnImgPlayerCard1 = pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard1").gameObject.GetComponent<Button>();
        Button btnImgPlayerCard2 = pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard2").gameObject.GetComponent<Button>();
        Button btnImgPlayerCard3 = pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard3").gameObject.GetComponent<Button>();

        // Each slot button opens the card chooser for its own slot number, 1 to 3.
        btnImgPlayerCard1.onClick.AddListener(() =>
        {
            changeCard(1);
        });

        btnImgPlayerCard2.onClick.AddListener(() =>
        {
            changeCard(2);
        });

        btnImgPlayerCard3.onClick.AddListener(() =>
        {
            changeCard(3);
        });

        Button btnAccept = pnlSetPhase.GetComponent<Transform>().Find("btnAccept").GetComponent<Button>();

        btnAccept.onClick.AddListener(() =>
        {
            // The chooser and details panels are closed before acceptance is checked, so they
            // close even when changeCardAccept rejects an empty selection.
            Destroy(pnlChangeCard);
            Destroy(pnlCardDetails);

            changeCardAccept();
        });

        Button btnExit = pnlSetPhase.GetComponent<Transform>().Find("btnExit").GetComponent<Button>();

        btnExit.onClick.AddListener(() =>
        {
            showExitMessage();
        });

        // Enemy slots are filled synchronously here; only the message display is deferred to a
        // coroutine.
        enemyRandomCard();
       
        StartCoroutine(showSetPhaseMessage());
    }

    /// <summary>
    /// Places up to three enemy cards into slots 1 to 3 through selectEnemyCard. With three or
    /// fewer cards in listCardsEnemy they go in list order, one per slot; with more, three are
    /// drawn at random without repeats. An empty list leaves every slot untouched.
    /// </summary>
    private void enemyRandomCard()
    {
        Card cardRemote1 = null;
        Card cardRemote2 = null;
        Card cardRemote3 = null;

        int setCards = 3;

        if (listCardsEnemy.Count > 0)
        {
            if (listCardsEnemy.Count <= 3)
            {
                setCards = listCardsEnemy.Count;

                // Fills slots in list order: the first card goes to slot 1, the second to slot 2
                // and the third to slot 3.
                for (int i = 0; i < listCardsEnemy.Count; i++)
                {
                    if (cardRemote1 == null)
                    {
                        cardRemote1 = listCardsEnemy[i];
                        selectEnemyCard(1, cardRemote1);
                    }
                    else
                    if (cardRemote2 == null)
                    {
                        cardRemote2 = listCardsEnemy[i];
                        selectEnemyCard(2, cardRemote2);
                    }
                    else
                    if (cardRemote3 == null)
                    {
                        cardRemote3 = listCardsEnemy[i];
                        selectEnemyCard(3, cardRemote3);
                        break;
                    }
                }
            }
            else
            {
                // Draws from a copy so the removals below do not shorten listCardsEnemy itself.
                List<Card> listCardsLeft = new List<Card>(listCardsEnemy);
                for (int j = 0; j < setCards; j++)
                {
                    // Range with int arguments excludes the maximum, so the index is always valid
                    // for the shrinking list. Example with five cards: a draw of 2 puts the third
                    // card in slot 1 and removes it, leaving four cards for the next draw from
                    // Range(0, 4).
                    int randomCard = UnityEngine.Random.Range(0, listCardsLeft.Count);
                    if (cardRemote1 == null)
                    {
                        cardRemote1 = listCardsLeft[randomCard];
                        selectEnemyCard(1, cardRemote1);
                    }
                    else
                    if (cardRemote2 == null)
                    {
                        cardRemote2 = listCardsLeft[randomCard];
                        selectEnemyCard(2, cardRemote2);
                    }
                    else
                    if (cardRemote3 == null)
                    {
                        cardRemote3 = listCardsLeft[randomCard];
                        selectEnemyCard(3, cardRemote3);
                        // The third pick leaves the loop before its RemoveAt, which does not
                        // matter since no draw follows.
                        break;
                    }
                    listCardsLeft.RemoveAt(randomCard);
                }
            }
        }
    }

    /// <summary>
    /// Accepts the setup only if at least one of the three player slots holds a card entity.
    /// Otherwise it shows a warning and the set phase stays open.
    /// </summary>
    private void changeCardAccept()
    {
        if(cardEntityP1!=null || cardEntityP2!=null||cardEntityP3!=null)
        {
            StartCoroutine(showTurnInitialize());
        }
        else
        {
            showMessage("ADVERTENCIA","Debe seleccionar minimo una carta!.");
        }        
    }

    /// <summary>
    /// Shows a turn banner for two seconds, then destroys it and moves to the init phase. firstTurn
    /// is fixed at 1, so the banner always reads "1er Turno" and currentFirstTurn is set to 1.
    /// </summary>
    IEnumerator showTurnInitialize()
    {
        int firstTurn = 1;
        string txtShow = "";
        if(firstTurn==0)
        {
            txtShow = "2do Turno";
        }
        else
        {
            txtShow = "1er Turno";
        }

        currentFirstTurn = firstTurn;

        GameObject pnlShowMessage = Resources.Load("prefabs/CardGame/pnlSetPhaseMessage") as GameObject;
        GameObject pnlMessage = Instantiate(pnlShowMessage, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);

        Text lblHeader = pnlMessage.transform.Find("lblHeader").GetComponent<Text>();

        lblHeader.text = txtShow;

        Button btnMessage = pnlMessage.GetComponent<Button>();

        // WaitForSeconds uses scaled time, so with a time scale of 0 the banner and the phase
        // change would wait indefinitely.
        yield return new WaitForSeconds(2);

        Destroy(pnlMessage);

        // The phase change runs only after the wait and the banner's removal, so init starts once
        // the banner is gone.
        changeCardGamePhase(CardGamePhase.init);
    }

    /// <summary>
    /// Shows the same message panel, with its header left as in the prefab, for two seconds and
    /// then removes it. Unlike showTurnInitialize, it triggers no phase change.
    /// </summary>
    IEnumerator showStart()
    {
        GameObject pnlShowMessage = Resources.Load("prefabs/CardGame/pnlSetPhaseMessage") as GameObject;
        GameObject pnlMessage = Instantiate(pnlShowMessage, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);

        Button btnMessage = pnlMessage.GetComponent<Button>();

        yield return new WaitForSeconds(2);

        Destroy(pnlMessage);
    }

    /// <summary>
    /// Opens the card chooser for one player slot. It records the slot in setPhaseCardPlayerNumber
    /// and wires the return and filter buttons. It then lists every card in listCardsPlayer that is
    /// not null and not already placed in any of the three slots.
    /// </summary>
    private void changeCard(int indexCard)
    {
        setPhaseCardPlayerNumber = indexCard;

        GameObject pnlShowMessage = Resources.Load("prefabs/CardGame/pnlChangeCard") as GameObject;
        pnlChangeCard = Instantiate(pnlShowMessage, cnvCardGame.transform.position, Quaternion.identity);
        pnlChangeCard.transform.SetParent(cnvCardGame.transform);
        pnlChangeCard.transform.localScale = new Vector3(1, 1, 1);
        
        // The list entries go into the scroll view's content object, reached through its viewport
        // by child name.
        GameObject ListCardContent = pnlChangeCard.GetComponent<Transform>().Find("ListCardScrollView").gameObject.GetComponent<Transform>().Find("ListCardViewport").gameObject.GetComponent<Transform>().Find("ListCardContent").gameObject;

        Button btnReturn = pnlChangeCard.GetComponent<Transform>().Find("btnReturn").GetComponent<Button>();

        // The return button empties this slot and closes the chooser. It clears the slot's card
        // entity, destroys every child under the matching imgPlayerCard button and calls
        // changeCurrentPlayerWeight.
        btnReturn.onClick.AddListener(() =>
        {
            if (indexCard == 1)
            {
                cardEntityP1 = null;

                foreach (Transform child in pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard1").GetComponent<Transform>())
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            else
            if (indexCard == 2)
            {
                cardEntityP2 = null;

                foreach (Transform child in pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard2").GetComponent<Transform>())
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            else
            if (indexCard == 3)
            {
                cardEntityP3 = null;

                foreach (Transform child in pnlSetPhase.GetComponent<Transform>().Find("imgPlayerCard3").GetComponent<Transform>())
                {
                    GameObject.Destroy(child.gameObject);
                }
            }

            changeCurrentPlayerWeight();

            Destroy(pnlChangeCard);
        });

        Transform pnlFilter = pnlChangeCard.GetComponent<Transform>().Find("pnlFilter");

        Button btnFilterAll = pnlFilter.Find("btnFilterAll").GetComponent<Button>();

        // The filter buttons pass 0 for all cards and 1 to 7 for the attribute buttons, in the
        // order wired here.
        btnFilterAll.onClick.AddListener(() =>
        {
            filterAttribute(0);
        });

        Button btnFilterNormal = pnlFilter.Find("btnFilterNormal").GetComponent<Button>();

        btnFilterNormal.onClick.AddListener(() =>
        {
            filterAttribute(1);
        });

        Button btnFilterFire = pnlFilter.Find("btnFilterFire").GetComponent<Button>();

        btnFilterFire.onClick.AddListener(() =>
        {
            filterAttribute(2);
        });

        Button btnFilterThunder = pnlFilter.Find("btnFilterThunder").GetComponent<Button>();

        btnFilterThunder.onClick.AddListener(() =>
        {
            filterAttribute(3);
        });

        Button btnFilterAqua = pnlFilter.Find("btnFilterAqua").GetComponent<Button>();

        btnFilterAqua.onClick.AddListener(() =>
        {
            filterAttribute(4);
        });

        Button btnFilterRock = pnlFilter.Find("btnFilterRock").GetComponent<Button>();

        btnFilterRock.onClick.AddListener(() =>
        {
            filterAttribute(5);
        });

        Button btnFilterSkull = pnlFilter.Find("btnFilterSkull").GetComponent<Button>();

        btnFilterSkull.onClick.AddListener(() =>
        {
            filterAttribute(6);
        });

        Button btnFilterStarCross = pnlFilter.Find("btnFilterStar").GetComponent<Button>();

        btnFilterStarCross.onClick.AddListener(() =>
        {
            filterAttribute(7);
        });

        for (int i2 = 0; i2 < listCardsPlayer.Count; i2++)
        {
            if (listCardsPlayer[i2] != null)
            {
                // Cards are compared by code, so a card already placed in any slot, including the
                // slot being changed, is left out of the list.
                if (cardEntityP1 == null || cardEntityP1.getCard() == null || !cardEntityP1.getCard().code.Equals(listCardsPlayer[i2].code))
                {
                    if (cardEntityP2 == null || cardEntityP2.getCard() == null || !cardEntityP2.getCard().code.Equals(listCardsPlayer[i2].code))
                    {
                        if (cardEntityP3 == null || cardEntityP3.getCard() == null || !cardEntityP3.getCard().code.Equals(listCardsPlayer[i2].code))
                        {
                            // A per-iteration copy of the index. The for loop variable is one
                            // variable shared by all iterations, so lambdas capturing i2 would all
                            // see its final value, listCardsPlayer.Count.
                            int iLocal = i2;

                            GameObject pnlCard = Instantiate(pnlCardPrefab, ListCardContent.transform.position, Quaternion.identity);
                            // worldPositionStays false makes the entry take local coordinates
                            // under the content object instead of keeping the spawn position.
                            pnlCard.transform.SetParent(ListCardContent.transform, false);
                            pnlCard.transform.localScale = new Vector3(1, 1, 1);

                            pnlCard.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = listCardsPlayer[i2].code;
                            pnlCard.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = listCardsPlayer[i2].name;
                            pnlCard.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = "" + listCardsPlayer[i2].attack;
                            pnlCard.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = "" + listCardsPlayer[i2].life;
                            pnlCard.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = listCardsPlayer[i2].cardAttribute.spriteBase;
                            pnlCard.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = listCardsPlayer[i2].spritePortrait;

                            // Turns on one weight pip per point, named pnlWeight1 up to pnlWeight
                            // plus the weight. A weight of 3 shows pnlWeight1 to pnlWeight3 and a
                            // weight of 0 shows none. A weight above the number of pips in the
                            // prefab makes the lookup fail.
                            for (int i = 1; i <= listCardsPlayer[i2].weight; i++)
                            {
                                pnlCard.GetComponent<Transform>().Find("pnlWeight").GetComponent<Transform>().Find("pnlWeight" + (i)).gameObject.SetActive(true);
                            }

                            Button btnCard = pnlCard.GetComponent<Transform>().Find("imgBg").GetComponent<Button>();

                            Button btnCardDetails = pnlCard.GetComponent<Transform>().Find("btnDetails").GetComponent<Button>();

                            btnCardDetails.onClick.AddListener(() =>
                            {
                                Debug.Log(iLocal);
                                // The card is read from the list when the button is clicked, not
                                // when the entry was built.
                                showCardDetails(listCardsPlayer[iLocal]);
                            });

                            // Only active cards get a select handler on their portrait. An
                            // inactive card keeps its details button but shows the defeated
                            // overlay instead.
                            if (listCardsPlayer[i2].active)
                            {
                                btnCard.onClick.AddListener(() =>
                                {
                                    Debug.Log(iLocal);
                                    selectCard(listCardsPlayer[iLocal]);
                                });
                            }
                            else
                            {
                                pnlCard.GetComponent<Transform>().Find("pnlDefeated").gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }            
        }
    }
}
