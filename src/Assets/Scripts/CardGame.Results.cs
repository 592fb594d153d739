/*
 * Shows the results of a card battle: a pop-up panel for each skill result, the life and energy
 * bars of the six card slots, and the final win or lose panel. showResultApplySkill puts a panel
 * on the left for player codes ("p1"–"p3") or on the right for enemy codes ("e1"–"e3"), then calls
 * changeBarLife so the bar matches the new life. winPhase and losePhase end the battle: each
 * stores the outcome through Utils, updates the enemy's win or lose count, saves that character,
 * and returns to the inGameVn state when the panel is clicked. The panel from showResultApplySkill
 * stays until hideResultApplySkill destroys it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour
{

    //Phase variables

    private float timeAttackSeconds = 2f;
    private float timeShowAttack = 1f;
    


    private float config_music = 0.25f;
    private float config_sfx = 0.25f;
    private float config_vel = 1f;


    private List<string> targetsP1 = new List<string>();

    private List<string> targetsP2 = new List<string>();

    private List<string> targetsP3 = new List<string>();
    private List<string> targetsE1 = new List<string>();

    private List<string> targetsE2 = new List<string>();

    private List<string> targetsE3 = new List<string>();


    /// <summary>
    /// Player and enemy codes run the same steps and differ only in the anchor ("pointCreationLeft"
    /// or "pointCreationRight"). A code that matches neither group creates no panel but still
    /// reaches changeBarLife, which ignores unknown codes. The pnlApplySkill field keeps only the
    /// most recently created panel.
    /// </summary>
    private void showResultApplySkill(string code, string skillResult, CardSkill cardSkill, string skillResultEffect)
    {
        if(code == "p1" || code == "p2" || code=="p3")
        {
            GameObject pnlApplySkillPrefab = Resources.Load("prefabs/CardGame/pnlApplySkill") as GameObject;
            GameObject pointCreation = cnvCardGame.GetComponent<Transform>().Find("pointCreationLeft").gameObject;
            pnlApplySkill = Instantiate(pnlApplySkillPrefab, pointCreation.transform.position, Quaternion.identity);
            // The local scale is set to 1 after parenting because SetParent keeps the world
            // transform by default, so the panel's local scale can change when it is moved under
            // the anchor.
            pnlApplySkill.transform.SetParent(pointCreation.transform);
            pnlApplySkill.transform.localScale = new Vector3(1f,1f, 1f);
            pnlApplySkill.transform.Find("txtResult").GetComponent<Text>().text = skillResult;
            pnlApplySkill.transform.Find("txtResultEffect").GetComponent<Text>().text = skillResultEffect;

            // With a skill, the impact image takes the colour of the skill's attribute, looked up
            // by attributeCode. Without a skill (null), the image is hidden and only the two texts
            // show.
            if(cardSkill != null)
            {               
                CardAttribute cardAttribute=GameManager.sharedInstance.getAttribute(cardSkill.attributeCode);
                pnlApplySkill.transform.Find("imgImpact").GetComponent<Image>().color = cardAttribute.attributeColor;
            }
            else
            {
                pnlApplySkill.transform.Find("imgImpact").gameObject.SetActive(false);
            }
           
            
           
        }
        else if (code == "e1" || code == "e2" || code == "e3")
        {
            GameObject pnlApplySkillPrefab = Resources.Load("prefabs/CardGame/pnlApplySkill") as GameObject;
            GameObject pointCreation = cnvCardGame.GetComponent<Transform>().Find("pointCreationRight").gameObject;
            pnlApplySkill = Instantiate(pnlApplySkillPrefab, pointCreation.transform.position, Quaternion.identity);
            
            pnlApplySkill.transform.SetParent(pointCreation.transform);
            pnlApplySkill.transform.localScale = new Vector3(1f,1f, 1f);

            pnlApplySkill.transform.Find("txtResult").GetComponent<Text>().text = skillResult;

            pnlApplySkill.transform.Find("txtResultEffect").GetComponent<Text>().text = skillResultEffect;

            if (cardSkill != null)
            {
                CardAttribute cardAttribute = GameManager.sharedInstance.getAttribute(cardSkill.attributeCode);
                pnlApplySkill.transform.Find("imgImpact").GetComponent<Image>().color = cardAttribute.attributeColor;
            }
            else
            {
                pnlApplySkill.transform.Find("imgImpact").gameObject.SetActive(false);
            }

            

        }
        changeBarLife(code);

    }

    /// <summary>
    /// Destroys only the panel held in pnlApplySkill. Calling it when no panel exists does nothing.
    /// </summary>
    private void hideResultApplySkill()
    {
        if(pnlApplySkill !=null)
            Destroy(pnlApplySkill);
    }


    /// <summary>
    /// Hands saving to the character itself. winPhase and losePhase use it to save the enemy after
    /// changing its counters.
    /// </summary>
    public void saveCharacter(Character character)
    {
        character.saveCharacterData();
       
    }
    public void loadCharacter(Character character)
    {
        character.loadCharacterData();
        
    }

    /// <summary>
    /// The z scale the life bar has at full life. The bar shrinks in proportion from this value.
    /// </summary>
    private float barLifeMaxWidth = 14f;

    private float barEnegyMaxWidth = 14f;


    /// <summary>
    /// Finds the status panel under the slot's "pointCreation" child and sets the life bar's z
    /// scale to current/max × barLifeMaxWidth. For example, life 30 of 120 gives 0.25 × 14 = 3.5.
    /// If the status panel has not been created yet, nothing changes. An unrecognised code also
    /// changes nothing.
    /// </summary>
    private void changeBarLife(string code)
    {
        if (code == "p1")
        {

            Transform components = cubeCardPlayer1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barLife = components.gameObject.GetComponent<Transform>().Find("barLife").gameObject;

                float currentLife = cardEntityP1.getLife();

                float maxLife = cardEntityP1.getMaxLife();

                float width = 0f;

                // Life at or below zero keeps the width at 0, so overkill damage never gives a
                // negative scale.
                if (currentLife > 0)
                {
                    width =(currentLife / maxLife) * barLifeMaxWidth;

                }


                // Only z is changed. x and y keep their current values, so the bar's thickness
                // stays the same.
                barLife.transform.localScale = new Vector3(barLife.transform.localScale.x, barLife.transform.localScale.y, width);
            }
        }
        else if (code == "p2")
        {

            Transform components = cubeCardPlayer2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barLife = components.gameObject.GetComponent<Transform>().Find("barLife").gameObject;

                float currentLife = cardEntityP2.getLife();

                float maxLife = cardEntityP2.getMaxLife();

                float width = 0f;

                if (currentLife > 0)
                {
                    width = (currentLife / maxLife) * barLifeMaxWidth;

                }


                barLife.transform.localScale = new Vector3(barLife.transform.localScale.x, barLife.transform.localScale.y, width);
            }
        }
        else if (code == "p3")
        {

            Transform components = cubeCardPlayer3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barLife = components.gameObject.GetComponent<Transform>().Find("barLife").gameObject;

                float currentLife = cardEntityP3.getLife();

                float maxLife = cardEntityP3.getMaxLife();

                float width = 0f;

                if (currentLife > 0)
                {
                    width = (currentLife / maxLife) * barLifeMaxWidth;

                }


                barLife.transform.localScale = new Vector3(barLife.transform.localScale.x, barLife.transform.localScale.y, width);
            }
        }
        else if (code == "e1")
        {

            Transform components = cubeCardEnemy1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barLife = components.Find("barLife").gameObject;

                float currentLife = cardEntityE1.getLife();

                float maxLife = cardEntityE1.getMaxLife();

                float width = 0f;

                if (currentLife > 0)
                {
                    width = (currentLife / maxLife) * barLifeMaxWidth;

                }


                barLife.transform.localScale = new Vector3(barLife.transform.localScale.x, barLife.transform.localScale.y, width);
            }
        }
        else if (code == "e2")
        {

            Transform components = cubeCardEnemy2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barLife = components.gameObject.GetComponent<Transform>().Find("barLife").gameObject;

                float currentLife = cardEntityE2.getLife();

                float maxLife = cardEntityE2.getMaxLife();

                float width = 0f;

                if (currentLife > 0)
                {
                    width = (currentLife / maxLife) * barLifeMaxWidth;

                }


                barLife.transform.localScale = new Vector3(barLife.transform.localScale.x, barLife.transform.localScale.y, width);
            }
        }
        else if (code == "e3")
        {

            Transform components = cubeCardEnemy3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barLife = components.gameObject.GetComponent<Transform>().Find("barLife").gameObject;

                float currentLife = cardEntityE3.getLife();

                float maxLife = cardEntityE3.getMaxLife();

                float width = 0f;

                if (currentLife > 0)
                {
                    width = (currentLife / maxLife) * barLifeMaxWidth;

                }


                barLife.transform.localScale = new Vector3(barLife.transform.localScale.x, barLife.transform.localScale.y, width);
            }
        }


    }

    /// <summary>
    /// Player slots scale the energy bar in the same proportional way as changeBarLife, with energy
    /// 0 or below giving width 0. Enemy slots never show energy: their bar is switched off instead.
    /// </summary>
    private void changeBarEnergy(string code)
    {
        if (code == "p1")
        {

            Transform components = cubeCardPlayer1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barEnergy = components.gameObject.GetComponent<Transform>().Find("barEnergy").gameObject;

                float currentEnergy = cardEntityP1.getEnergy();

                float maxEnergy = cardEntityP1.getMaxEnergy();

                float width = 0f;

                if (currentEnergy > 0)
                {
                    width = (currentEnergy / maxEnergy) * barLifeMaxWidth;

                }


                barEnergy.transform.localScale = new Vector3(barEnergy.transform.localScale.x, barEnergy.transform.localScale.y, width);
            }
        }
        else if (code == "p2")
        {

            Transform components = cubeCardPlayer2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barEnergy = components.gameObject.GetComponent<Transform>().Find("barEnergy").gameObject;

                float currentEnergy = cardEntityP2.getEnergy();

                float maxEnergy = cardEntityP2.getMaxEnergy();

                float width = 0f;

                if (currentEnergy > 0)
                {
                    width = (currentEnergy / maxEnergy) * barLifeMaxWidth;

                }


                barEnergy.transform.localScale = new Vector3(barEnergy.transform.localScale.x, barEnergy.transform.localScale.y, width);
            }
        }
        else if (code == "p3")
        {

            Transform components = cubeCardPlayer3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barEnergy = components.gameObject.GetComponent<Transform>().Find("barEnergy").gameObject;

                float currentEnergy = cardEntityP3.getEnergy();

                float maxEnergy = cardEntityP3.getMaxEnergy();

                float width = 0f;

                if (currentEnergy > 0)
                {
                    width = (currentEnergy / maxEnergy) * barLifeMaxWidth;

                }


                barEnergy.transform.localScale = new Vector3(barEnergy.transform.localScale.x, barEnergy.transform.localScale.y, width);
            }
        }
        else if (code == "e1")
        {

            Transform components = cubeCardEnemy1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barEnergy = components.gameObject.GetComponent<Transform>().Find("barEnergy").gameObject;


                // Enemy energy is never read here. The bar is only hidden.
                barEnergy.SetActive(false);
            }
        }
        else if (code == "e2")
        {

            Transform components = cubeCardEnemy2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barEnergy = components.gameObject.GetComponent<Transform>().Find("barEnergy").gameObject;


                barEnergy.SetActive(false);
            }
        }
        else if (code == "e3")
        {

            Transform components = cubeCardEnemy3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (components != null)
            {
                GameObject barEnergy = components.gameObject.GetComponent<Transform>().Find("barEnergy").gameObject;


                barEnergy.SetActive(false);
            }
        }


    }


    /// <summary>
    /// Creates the win panel on the battle canvas and fills in one money line for each enemy slot
    /// whose card is dead. It sums that money, counts the goal cards, rolls for one item reward,
    /// and stores the results. The panel listener gives the money to the player and leaves the
    /// battle.
    /// </summary>
    private void winPhase()
    {
        GameObject prefab = Resources.Load("prefabs/CardGame/pnlWin") as GameObject;
        GameObject pnlWin = Instantiate(prefab, cnvCardGame.transform.position, Quaternion.identity);
        pnlWin.transform.SetParent(cnvCardGame.transform, true);
        pnlWin.transform.localScale = new Vector3(1f, 1f, 1f);

        int moneyResult = 0;

        // An empty enemy slot (null) hides its money line. A slot whose enemy is still alive
        // leaves its labels as the prefab set them and adds no money. For example, dead enemies
        // worth 10 and 25 with the third slot empty give moneyResult 35.
        if (cardEntityE1 != null)
        {
            if (cardEntityE1.isDead())
            {
                pnlWin.transform.Find("lblDetailsE1Name").gameObject.GetComponent<Text>().text = cardEntityE1.getCard().name;
                pnlWin.transform.Find("lblDetailsE1").gameObject.GetComponent<Text>().text = "+ "+ cardEntityE1.getCard().money.ToString();
                moneyResult += cardEntityE1.getCard().money;
            }
        }
        else
        {
            pnlWin.transform.Find("lblDetailsE1").gameObject.SetActive(false);
        }


        if (cardEntityE2 != null)
        {
            if (cardEntityE2.isDead())
            {
                pnlWin.transform.Find("lblDetailsE2Name").gameObject.GetComponent<Text>().text = cardEntityE2.getCard().name;
                pnlWin.transform.Find("lblDetailsE2").gameObject.GetComponent<Text>().text = "+ " + cardEntityE2.getCard().money.ToString();
                moneyResult += cardEntityE2.getCard().money;
            }
        }
        else
        {
            pnlWin.transform.Find("lblDetailsE2").gameObject.SetActive(false);
        }

        if (cardEntityE3 != null)
        {
            if (cardEntityE3.isDead())
            {
                pnlWin.transform.Find("lblDetailsE3Name").gameObject.GetComponent<Text>().text = cardEntityE3.getCard().name;
                pnlWin.transform.Find("lblDetailsE3").gameObject.GetComponent<Text>().text = "+ "+ cardEntityE3.getCard().money.ToString();
                moneyResult += cardEntityE3.getCard().money;
            }
        }
        else
        {
            pnlWin.transform.Find("lblDetailsE3").gameObject.SetActive(false);
        }

        pnlWin.transform.Find("lblDetailsResult").gameObject.GetComponent<Text>().text = " + " +moneyResult.ToString();


        // goalCards starts at 1 and gains one for each of boolAllyKo and boolNoDamage that is
        // false, so it is always between 1 and 3. It is stored as "result_battle".
        int goalCards = 0;
        goalCards++;


        if (!boolAllyKo)
        {
            goalCards++;
        }


        if (!boolNoDamage)
        {
            goalCards++;
        }


        Debug.Log("Reward");

        Item itemReward = null;

        if (enemy.listRewards != null)
        {

            if (enemy.listRewards.Count > 0)
            {
                // Rewards are tried in list order, and the first one that passes its roll and
                // whose item code exists in listItems is the only reward given. Later entries are
                // not rolled once one succeeds.
                foreach (Reward reward in enemy.listRewards)
                {
                    // With two int arguments, Random.Range excludes the maximum, so chance is a
                    // whole number from 0 to 99. A posibility of 30 therefore succeeds on 30 of
                    // the 100 values.
                    float chance = Random.Range(0, 100);
                    Debug.Log("number "+chance);
                    if (chance < reward.posibility && listItems.getItemCode(reward.itemCode) != null)
                    {
                        itemReward = listItems.getItemCode(reward.itemCode);

                        break;
                    }
                }
            }
        }

        if (itemReward != null)
        {
            pnlWin.transform.Find("lblReward").gameObject.GetComponent<Image>().sprite = itemReward.sprite;

            pnlWin.transform.Find("lblRewardName").gameObject.GetComponent<Text>().text = itemReward.name;

            // The item goes into the inventory at once, before the panel is clicked, while the
            // money is only added in the click listener.
            player.addItemInventory(itemReward);

        }
        else
        {
            pnlWin.transform.Find("lblReward").gameObject.SetActive(false);

            pnlWin.transform.Find("lblRewardName").gameObject.SetActive(false);
        }


        

        

        Utils.saveDataCode("result_battle", goalCards.ToString());
       

        Utils.saveDataCode("battle_status", "1");

        // The money file is written with this battle's total when the panel opens.
        // Player.addSavedMoney applies the same amount only when the panel is clicked.
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, moneyResult.ToString(), null, 0);

        // Clicking the panel destroys it, credits moneyResult and switches the game state back to
        // inGameVn. The delegate captures moneyResult and pnlWin from this call.
        pnlWin.GetComponent<Button>().onClick.AddListener( delegate  {
            Destroy(pnlWin);

            Player.sharedInstance.addSavedMoney(moneyResult);


            GameManager.sharedInstance.changeGameState(GameState.inGameVn);
        });


        // The enemy's win count is raised and saved as soon as the panel is shown, not on click.
        enemy.win++;

        
        saveCharacter(enemy);
    }

    /// <summary>
    /// Mirrors winPhase without any rewards. It stores "0" for both the battle result and the
    /// battle status, raises the enemy's lose count and saves the enemy. Clicking the panel
    /// destroys it and returns to inGameVn.
    /// </summary>
    private void losePhase()
    {
        GameObject prefab = Resources.Load("prefabs/CardGame/pnlLose") as GameObject;
        GameObject pnlLose = Instantiate(prefab, cnvCardGame.transform.position, Quaternion.identity);
        pnlLose.transform.SetParent(cnvCardGame.transform, true);

        pnlLose.transform.localScale = new Vector3(1f, 1f, 1f);

        pnlLose.GetComponent<Button>().onClick.AddListener(delegate {
            Destroy(pnlLose);


            GameManager.sharedInstance.changeGameState(GameState.inGameVn);
        });

        enemy.lose++;

        Utils.saveDataCode("result_battle", "0");
        Utils.saveDataCode("battle_status", "0");

        saveCharacter(enemy);
    }
}
