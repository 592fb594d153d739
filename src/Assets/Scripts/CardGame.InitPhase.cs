/*
 * Moves the card game from the set phase into battle and draws the board. selectEnemyCard fills
 * one of three enemy slots with a new CardEntity and a preview card inside pnlSetPhase. initPhase
 * then switches to the main camera, destroys that panel and calls placeCards, which syncs the six
 * 3D cubes with cardEntityP1..P3 and cardEntityE1..E3. The rest shows popups: click-to-close
 * messages, an exit confirmation that clears the player slots, and timed coroutine banners that
 * read the shared rounds and currentFirstTurn fields.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// Only index 1, 2 or 3 does anything; any other value leaves every slot unchanged. Each call
    /// replaces the slot's CardEntity with a fresh one and instantiates another preview under the
    /// named placeholder in pnlSetPhase. It has to run before initPhase, because initPhase destroys
    /// pnlSetPhase and the placeholder lookup would then fail.
    /// </summary>
    private void selectEnemyCard(int index, Card cardSelected)
    {
        if (index == 1)
        {
            cardEntityE1 = new CardEntity();
            // The second argument tags the entity with its slot ("e1", "e2" or "e3"), matching the
            // field it is stored in.
            cardEntityE1.Init(cardSelected, "e1");
            GameObject emptyCard1 = pnlSetPhase.GetComponent<Transform>().Find("imgEnemyCard1").gameObject;
            // The card is created at the placeholder's world position, so it lands on the slot
            // before it is parented.
            GameObject card1 = Instantiate(pnlCardPrefab, emptyCard1.transform.position, Quaternion.identity);
            // With worldPositionStays set to true, Unity adjusts the local scale to make up for
            // the parent's scale, so the next line sets it back to 1 for the card to keep its
            // prefab size.
            card1.transform.SetParent(emptyCard1.transform, true);
            card1.transform.localScale = new Vector3(1, 1, 1);
            // The prefab's children are found by name, so renaming txtNumber, txtName, txtAttack,
            // txtLife, imgType or imgBg in the prefab breaks these lookups with a null reference.
            card1.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = cardSelected.code;
            card1.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = cardSelected.name;
            // Adding "" turns the numeric attack and life values into strings for the Text
            // components; for example, attack 7 shows as "7".
            card1.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = cardSelected.attack + "";
            card1.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = cardSelected.life + "";
            // imgType shows the sprite of the card's attribute, while imgBg shows the card's own
            // portrait.
            card1.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = cardSelected.cardAttribute.spriteBase;
            card1.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = cardSelected.spritePortrait;
        }
        else if (index == 2)
        {
            // Slot 2 does the same as slot 1, but stores into cardEntityE2 and uses the
            // imgEnemyCard2 placeholder.
            cardEntityE2 = new CardEntity();
            cardEntityE2.Init(cardSelected, "e2");
            GameObject emptyCard2 = pnlSetPhase.GetComponent<Transform>().Find("imgEnemyCard2").gameObject;
            GameObject card2 = Instantiate(pnlCardPrefab, emptyCard2.transform.position, Quaternion.identity);
            card2.transform.SetParent(emptyCard2.transform, true);
            card2.transform.localScale = new Vector3(1, 1, 1);
            card2.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = cardSelected.code;
            card2.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = cardSelected.name;
            card2.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = cardSelected.attack + "";
            card2.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = cardSelected.life + "";
            card2.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = cardSelected.cardAttribute.spriteBase;
            card2.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = cardSelected.spritePortrait;
        }
        else if (index == 3)
        {
            // Slot 3 does the same, but stores into cardEntityE3 and uses the imgEnemyCard3
            // placeholder.
            cardEntityE3 = new CardEntity();
            cardEntityE3.Init(cardSelected, "e3");
            GameObject emptyCard3 = pnlSetPhase.GetComponent<Transform>().Find("imgEnemyCard3").gameObject;
            GameObject card3 = Instantiate(pnlCardPrefab, emptyCard3.transform.position, Quaternion.identity);
            card3.transform.SetParent(emptyCard3.transform, true);
            card3.transform.localScale = new Vector3(1, 1, 1);
            card3.GetComponent<Transform>().Find("txtNumber").gameObject.GetComponent<Text>().text = cardSelected.code;
            card3.GetComponent<Transform>().Find("txtName").gameObject.GetComponent<Text>().text = cardSelected.name;
            card3.GetComponent<Transform>().Find("txtAttack").gameObject.GetComponent<Text>().text = cardSelected.attack + "";
            card3.GetComponent<Transform>().Find("txtLife").gameObject.GetComponent<Text>().text = cardSelected.life + "";
            card3.GetComponent<Transform>().Find("imgType").gameObject.GetComponent<Image>().sprite = cardSelected.cardAttribute.spriteBase;
            card3.GetComponent<Transform>().Find("imgBg").gameObject.GetComponent<Image>().sprite = cardSelected.spritePortrait;
        }
    }

    void changePhase()
    {
        
    }

    /// <summary>
    /// The order of steps matters. The camera switches and the set panel goes away before the board
    /// is drawn. The first-turn block runs only while currentFirstTurn is 0. gamePhase is assigned
    /// last, so when this method returns it holds selectSkill, whatever the earlier calls set.
    /// </summary>
    private void initPhase()
    {
        changeCamera(cameraMain);
        // Unity destroys the object at the end of the frame. Afterwards pnlSetPhase compares equal
        // to null, so later selectEnemyCard calls cannot find their placeholders.
        Destroy(pnlSetPhase);
        // Placing the cards here means cubes, labels and tints match the current entities before
        // skills are chosen.
        placeCards();
        if(currentFirstTurn==0)
        {
            // Enemy skills are chosen only on the first turn, just before the order phase is
            // requested.
            selectSkillEnemys();
            changeCardGamePhase(CardGamePhase.order);
            // Setting -1 makes this block run once. It also stops showOrderMessage from adding its
            // extra two-second wait on later calls.
            currentFirstTurn = -1;
        }
        selectSkillPhase();
        
        gamePhase = CardGamePhase.selectSkill;
    }

    /// <summary>
    /// Handles each of the six slots in the same way. If the entity or its card is null, the cube
    /// is hidden. Otherwise the cube is shown, a status label under pointCreation is reused or
    /// created and filled, the character sprite is set, and activateCard tints it. The slots differ
    /// only in which entity and cube they use, and enemy labels hide their energy bar.
    /// </summary>
    private void placeCards()
    {
        // The prefab is loaded once and shared by all six slots. Resources.Load returns null for a
        // missing path, which would make Instantiate fail below.
        GameObject pnlCharacterStatus = Resources.Load("prefabs/CardGame/pnlCharacterStatus") as GameObject;

        // If the entity is null, or holds no card, the cube is hidden. Both cases end up the same.
        if (cardEntityP1 != null)
        {
            if (cardEntityP1.getCard() != null)
            {
                cubeCardPlayer1.SetActive(true);
                GameObject creationPointCharacter = cubeCardPlayer1.GetComponent<Transform>().Find("pointCreation").gameObject;
                // Unity names instantiated copies with a "(Clone)" suffix, so this finds a label
                // created on an earlier call. Reusing it means repeated calls over several rounds
                // update a single label instead of piling up copies.
                Transform existLabels = creationPointCharacter.transform.Find("pnlCharacterStatus(Clone)");
                if (existLabels != null)
                {
                    // Reuse path: only the text and sprite are refreshed, and the rotation the
                    // label got when it was created is kept.
                    GameObject card = existLabels.gameObject;
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityP1.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityP1.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP1.getCard().cardAttribute.spriteBase;
                }
                else
                {
                    // Create path: the label starts at the creation point's world position and is
                    // parented there, keeping that position.
                    GameObject card = Instantiate(pnlCharacterStatus, creationPointCharacter.transform.position, Quaternion.identity);
                    card.transform.SetParent(creationPointCharacter.transform, true);
                    // Debug output only; getRotationCard is called again on the next line.
                    Debug.Log(" esta rotado? " + getRotationCard(cubeCardPlayer1));
                    // When getRotationCard returns false, the label turns 90 degrees about world
                    // Y. When it returns true, Rotate(0, 0, 0) leaves it as it is. For example, a
                    // cube that reports false gets its label turned a quarter turn.
                    if (!getRotationCard(cubeCardPlayer1))
                    {
                        card.transform.transform.Rotate(0, 90, 0, Space.World);
                    }else
                    {
                        card.transform.transform.Rotate(0, 0, 0, Space.World);
                    }
                    // The level label is built from rarity; for example, rarity 3 shows as "Lv 3".
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityP1.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityP1.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP1.getCard().cardAttribute.spriteBase;
                }

                // The cube's main sprite uses the card's own spriteBase, while the label's imgAtt
                // uses the attribute's spriteBase.
                cubeCardPlayer1.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP1.getCard().spriteBase;

                // Tinting comes after the sprite is set, and it changes only the color.
                activateCard(cardEntityP1, cubeCardPlayer1);
            }
            else
            {
                cubeCardPlayer1.SetActive(false);
            }
        }
        else
        {
            cubeCardPlayer1.SetActive(false);
        }

        // Slot P2 follows the same steps with cardEntityP2 and cubeCardPlayer2.
        if (cardEntityP2 != null)
        {
            if (cardEntityP2.getCard() != null)
            {
                cubeCardPlayer2.SetActive(true);
                GameObject creationPointCharacter = cubeCardPlayer2.GetComponent<Transform>().Find("pointCreation").gameObject;
                Transform existLabels = creationPointCharacter.transform.Find("pnlCharacterStatus(Clone)");
                if (existLabels != null)
                {
                    GameObject card = existLabels.gameObject;
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityP2.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityP2.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP2.getCard().cardAttribute.spriteBase;
                }
                else
                {
                    GameObject card = Instantiate(pnlCharacterStatus, creationPointCharacter.transform.position, Quaternion.identity);
                    card.transform.SetParent(creationPointCharacter.transform, true);
                    if (!getRotationCard(cubeCardPlayer2))
                    {
                        card.transform.transform.Rotate(0, 90, 0, Space.World);
                    }
                    else
                    {
                        card.transform.transform.Rotate(0, 0, 0, Space.World);
                    }
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityP2.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityP2.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP2.getCard().cardAttribute.spriteBase;
                }

                cubeCardPlayer2.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP2.getCard().spriteBase;

                activateCard(cardEntityP2, cubeCardPlayer2);
            }
            else
            {
                cubeCardPlayer2.SetActive(false);
            }
        }
        else
        {
            cubeCardPlayer2.SetActive(false);
        }

        // Slot P3 follows the same steps with cardEntityP3 and cubeCardPlayer3.
        if (cardEntityP3 != null)
        {
            if (cardEntityP3.getCard() != null)
            {
                cubeCardPlayer3.SetActive(true);
                GameObject creationPointCharacter = cubeCardPlayer3.GetComponent<Transform>().Find("pointCreation").gameObject;
                Transform existLabels = creationPointCharacter.transform.Find("pnlCharacterStatus(Clone)");
                if (existLabels != null)
                {
                    GameObject card = existLabels.gameObject;
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityP3.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityP3.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP3.getCard().cardAttribute.spriteBase;
                }
                else
                {
                    GameObject card = Instantiate(pnlCharacterStatus, creationPointCharacter.transform.position, Quaternion.identity);
                    card.transform.SetParent(creationPointCharacter.transform, true);
                    if (!getRotationCard(cubeCardPlayer3))
                    {
                        card.transform.transform.Rotate(0, 90, 0, Space.World);
                    }
                    else
                    {
                        card.transform.transform.Rotate(0, 0, 0, Space.World);
                    }
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityP3.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityP3.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP3.getCard().cardAttribute.spriteBase;
                }

                cubeCardPlayer3.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityP3.getCard().spriteBase;

                activateCard(cardEntityP3, cubeCardPlayer3);
            }
            else
            {
                cubeCardPlayer3.SetActive(false);
            }
        }
        else
        {
            cubeCardPlayer3.SetActive(false);
        }

        // Enemy slots follow the same steps, except that barEnergy is hidden on both the reuse and
        // the create path.
        if (cardEntityE1 != null)
        {
            if (cardEntityE1.getCard() != null)
            {
                cubeCardEnemy1.SetActive(true);
                GameObject creationPointCharacter = cubeCardEnemy1.GetComponent<Transform>().Find("pointCreation").gameObject;
                Transform existLabels = creationPointCharacter.transform.Find("pnlCharacterStatus(Clone)");
                if (existLabels != null)
                {
                    GameObject card = existLabels.gameObject;
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityE1.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityE1.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE1.getCard().cardAttribute.spriteBase;
                    // Hiding the bar on the reuse path too keeps it hidden even if something
                    // turned it on after the label was created.
                    card.GetComponent<Transform>().Find("barEnergy").gameObject.SetActive(false);
                }
                else
                {
                    GameObject card = Instantiate(pnlCharacterStatus, creationPointCharacter.transform.position, Quaternion.identity);
                    card.transform.SetParent(creationPointCharacter.transform, true);
                    if (!getRotationCard(cubeCardEnemy1))
                    {
                        card.transform.transform.Rotate(0, 90, 0, Space.World);
                    }
                    else
                    {
                        card.transform.transform.Rotate(0, 0, 0, Space.World);
                    }
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityE1.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityE1.getCard().rarity;
                    card.GetComponent<Transform>().Find("barEnergy").gameObject.SetActive(false);
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE1.getCard().cardAttribute.spriteBase;
                }
                // The sprite and tint are set for every visible enemy cube, just as for players.
                cubeCardEnemy1.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE1.getCard().spriteBase;
                activateCard(cardEntityE1, cubeCardEnemy1);
            }
            else
            {
                cubeCardEnemy1.SetActive(false);
            }
        }
        else
        {
            cubeCardEnemy1.SetActive(false);
        }


        // Slot E2 follows the same steps with cardEntityE2 and cubeCardEnemy2.
        if (cardEntityE2 != null)
        {
            if (cardEntityE2.getCard() != null)
            {
                cubeCardEnemy2.SetActive(true);
                GameObject creationPointCharacter = cubeCardEnemy2.GetComponent<Transform>().Find("pointCreation").gameObject;
                Transform existLabels = creationPointCharacter.transform.Find("pnlCharacterStatus(Clone)");
                if (existLabels != null)
                {
                    GameObject card = existLabels.gameObject;
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityE2.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityE2.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE2.getCard().cardAttribute.spriteBase;
                    card.GetComponent<Transform>().Find("barEnergy").gameObject.SetActive(false);
                }
                else
                {
                    GameObject card = Instantiate(pnlCharacterStatus, creationPointCharacter.transform.position, Quaternion.identity);
                    card.transform.SetParent(creationPointCharacter.transform, true);
                    if (!getRotationCard(cubeCardEnemy2))
                    {
                        card.transform.transform.Rotate(0, 90, 0, Space.World);
                    }
                    else
                    {
                        card.transform.transform.Rotate(0, 0, 0, Space.World);
                    }
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityE2.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityE2.getCard().rarity;
                    card.GetComponent<Transform>().Find("barEnergy").gameObject.SetActive(false);
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE2.getCard().cardAttribute.spriteBase;
                }

                cubeCardEnemy2.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE2.getCard().spriteBase;

                activateCard(cardEntityE2, cubeCardEnemy2);
            }
            else
            {
                cubeCardEnemy2.SetActive(false);
            }
        }
        else
        {
            cubeCardEnemy2.SetActive(false);
        }


        // Slot E3 follows the same steps with cardEntityE3 and cubeCardEnemy3.
        if (cardEntityE3 != null)
        {
            if (cardEntityE3.getCard() != null)
            {
                cubeCardEnemy3.SetActive(true);
                GameObject creationPointCharacter = cubeCardEnemy3.GetComponent<Transform>().Find("pointCreation").gameObject;
                Transform existLabels = creationPointCharacter.transform.Find("pnlCharacterStatus(Clone)");
                if (existLabels != null)
                {
                    GameObject card = existLabels.gameObject;
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityE3.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityE3.getCard().rarity;
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE3.getCard().cardAttribute.spriteBase;
                    card.GetComponent<Transform>().Find("barEnergy").gameObject.SetActive(false);
                }
                else
                {
                    GameObject card = Instantiate(pnlCharacterStatus, creationPointCharacter.transform.position, Quaternion.identity);
                    card.transform.SetParent(creationPointCharacter.transform, true);
                    if (!getRotationCard(cubeCardEnemy3))
                    {
                        card.transform.transform.Rotate(0, 90, 0, Space.World);
                    }
                    else
                    {
                        card.transform.transform.Rotate(0, 0, 0, Space.World);
                    }
                    card.GetComponent<Transform>().Find("txtCharacter").gameObject.GetComponent<TextMesh>().text = cardEntityE3.getCard().name;
                    card.GetComponent<Transform>().Find("txtCharacterLv").gameObject.GetComponent<TextMesh>().text = "Lv " + cardEntityE3.getCard().rarity;
                    card.GetComponent<Transform>().Find("barEnergy").gameObject.SetActive(false);
                    card.GetComponent<Transform>().Find("imgAtt").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE3.getCard().cardAttribute.spriteBase;
                }

                cubeCardEnemy3.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = cardEntityE3.getCard().spriteBase;

                activateCard(cardEntityE3, cubeCardEnemy3);
            }
            else
            {
                cubeCardEnemy3.SetActive(false);
            }
        }
        else
        {
            cubeCardEnemy3.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the character sprite's color on every call, either way. A cube shown again for a living
    /// card therefore gets its normal white tint back. The entity must not be null; placeCards
    /// checks that before calling.
    /// </summary>
    private void activateCard(CardEntity cardEntity, GameObject cube)
    {
        if (cardEntity.isDead())
        {
            // Dead cards get a dark grey tint (0.32 on each channel) at 0.8 alpha, so the sprite
            // looks dimmed and a little see-through.
            cube.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().color = new Color(0.32f, 0.32f, 0.32f, 0.8f);
        }
        else
        {
            // Plain white at full alpha shows the sprite with its own colors.
            cube.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Each call creates a new panel on cnvCardGame, so several messages can stack. The Button sits
    /// on the panel root, so a click anywhere on it closes that one panel.
    /// </summary>
    private void showMessage(string header, string body)
    {
        GameObject messageModal = Resources.Load("prefabs/CardGame/pnlMessage") as GameObject;
        GameObject pnlMessage = Instantiate(messageModal, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        // Parenting kept the world position, which can change the local scale, so it is set back
        // to 1.
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);
        pnlMessage.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = header;
        pnlMessage.transform.Find("lblDetails").gameObject.GetComponent<Text>().text = body;
        // The lambda captures this call's panel, so each listener destroys only its own message.
        pnlMessage.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlMessage);
        });
    }

    /// <summary>
    /// The confirmation panel has two children. btnYes runs exitGame and btnNo closes the panel;
    /// nothing in this method destroys the panel on the Yes path.
    /// </summary>
    private void showExitMessage()
    {
        GameObject messageModal = Resources.Load("prefabs/CardGame/pnlExitGameMessage") as GameObject;
        GameObject pnlMessage = Instantiate(messageModal, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);
        pnlMessage.transform.Find("btnYes").GetComponent<Button>().onClick.AddListener(() =>
        {
            exitGame();
        });
        pnlMessage.transform.Find("btnNo").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(pnlMessage);
        });
    }

    /// <summary>
    /// Only the player slots are cleared; the enemy entities stay as they are. A later placeCards
    /// call would then hide all three player cubes, because their entities are null.
    /// </summary>
    private void exitGame()
    {
        cardEntityP1 = null;
        cardEntityP2 = null;
        cardEntityP3 = null;

        // verifyCardStatus runs after the clearing, so it sees all three player slots empty.
        verifyCardStatus();

    }


    /// <summary>
    /// A coroutine, so it has to be started with StartCoroutine. The label reads rounds once, when
    /// the panel is built; for example, rounds 3 shows "ROUND #3". The panel is destroyed after two
    /// seconds of scaled time, so a timeScale of 0 keeps it up.
    /// </summary>
    IEnumerator showInitMessage()
    {
        GameObject initModal = Resources.Load("prefabs/CardGame/pnlInitMessage") as GameObject;
        GameObject pnlMessage = Instantiate(initModal, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);
        pnlMessage.transform.Find("lblRound").gameObject.GetComponent<Text>().text = "ROUND #" + rounds;
        Button btn = pnlMessage.GetComponent<Button>();
        yield return new WaitForSeconds(2);
        Destroy(pnlMessage);
    }

    /// <summary>
    /// Works like showInitMessage but has no text to fill: the prefab is shown for two seconds and
    /// then destroyed.
    /// </summary>
    IEnumerator showSetPhaseMessage()
    {
        GameObject initModal = Resources.Load("prefabs/CardGame/pnlSetPhaseMessage") as GameObject;
        GameObject pnlMessage = Instantiate(initModal, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);
        Button btn = pnlMessage.GetComponent<Button>();
        yield return new WaitForSeconds(2);
        Destroy(pnlMessage);
    }

    /// <summary>
    /// The extra wait depends on currentFirstTurn when the coroutine starts. At 0 the banner
    /// appears after two seconds and the phase changes after four in total; otherwise it takes two.
    /// initPhase sets the field to -1 on the first turn, so the timing depends on whether this
    /// starts before or after that.
    /// </summary>
    IEnumerator showOrderMessage()
    {
        if(currentFirstTurn == 0)
        {
            yield return new WaitForSeconds(2);
        }
        GameObject initModal = Resources.Load("prefabs/CardGame/pnlOrderMessage") as GameObject;
        GameObject pnlMessage = Instantiate(initModal, cnvCardGame.transform.position, Quaternion.identity);
        pnlMessage.transform.SetParent(cnvCardGame.transform, true);
        pnlMessage.transform.localScale = new Vector3(1, 1, 1);
        pnlMessage.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = "BATTLE";
        // For example, rounds 2 gives "ROUND 2 !" under the "BATTLE" header.
        pnlMessage.transform.Find("lblDetails").gameObject.GetComponent<Text>().text = "ROUND " + rounds + " !";
        Button btn = pnlMessage.GetComponent<Button>();
        yield return new WaitForSeconds(2);
        Destroy(pnlMessage);
        // The interact phase starts only after the banner is gone. If the coroutine is stopped or
        // its object destroyed before this point, the phase never changes.
        changeCardGamePhase(CardGamePhase.interact);
    }

}
