/*
 * Switches the active battle camera and turns the six card cubes, and runs each round's
 * skill-selection phase for a three-against-three card battle. selectSkillPhase counts the round
 * and sets which skills each card may use. It clears last round's targets and chosen skills,
 * except for cards that are charging an attack. Each enemy then picks a random skill and its
 * targets through selectSkillEnemys and selectTargetEnemy. Player cards are ranked for enemy
 * attacks by the priority value that assignPriority derives from life and chosen skill. All
 * methods share the P1–P3 and E1–E3 entity, target-list and used-skill fields, and when no player
 * card can act, a coroutine moves the game on to the order phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// Makes one of the nine camera objects active and stores it in currentCamera, which getCamera
    /// reads. A GameObject that matches none of them leaves every camera off and currentCamera
    /// unchanged. cameraEnemy and cameraPlayer turn the cards to face each other. The main camera
    /// and the per-slot cameras reset the cards to their default angle. Each branch then restarts
    /// the PlayableDirector on the chosen camera from time 0.
    /// </summary>
    void changeCamera(GameObject cameraSelected)
    {
        // Every camera is switched off before one is enabled, so only one stays active; each
        // branch below relies on this reset.
        cameraMain.SetActive(false); cameraEnemy.SetActive(false); cameraPlayer.SetActive(false);
        cameraPlayer1.SetActive(false); cameraPlayer2.SetActive(false); cameraPlayer3.SetActive(false);
        cameraEnemy1.SetActive(false); cameraEnemy2.SetActive(false); cameraEnemy3.SetActive(false);
        // The branches differ only in which object is enabled, which card layout is applied and
        // how the director is set up.
        if (cameraSelected == cameraMain)
        {
            cameraMain.SetActive(true);
            currentCamera = cameraMain;
            changePositionCards(false);
            if (gamePhase == CardGamePhase.init)
            {
                // During the init phase the main camera plays a timeline loaded by path from a
                // Resources folder; with wrap mode None the director stops at its end.
                PlayableAsset cameraMainToScene = Resources.Load("Playable/MainCameraToSceneTimeline") as PlayableAsset;
                var director = currentCamera.transform.GetComponent<PlayableDirector>();
                director.extrapolationMode = DirectorWrapMode.None;
                director.playableAsset = cameraMainToScene;
                director.initialTime = 0;
                director.Play();
            }
            else
            {
                // In any later phase the main camera plays a different timeline, and the Loop wrap
                // mode set before Play makes it repeat.
                PlayableAsset cameraMainToCameraCard = Resources.Load("Playable/MainCameraToCameraPlayerTimeline") as PlayableAsset;
                var director = currentCamera.transform.GetComponent<PlayableDirector>();
                director.extrapolationMode = DirectorWrapMode.Loop;
                director.playableAsset = cameraMainToCameraCard;
                director.initialTime = 0;
                director.Play();
            }
        }
        else if (cameraSelected == cameraEnemy)
        {
            // rotate true turns player and enemy cards to face each other while this camera is
            // shown.
            cameraEnemy.SetActive(true);
            currentCamera = cameraEnemy;
            changePositionCards(true);
            // This director keeps the asset and wrap mode it already has; only its start time is
            // reset before playing.
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.Play();
        }
        else if (cameraSelected == cameraPlayer)
        {
            cameraPlayer.SetActive(true);
            currentCamera = cameraPlayer;
            changePositionCards(true);
            // cameraPlayer and currentCamera are the same object here, so this lookup matches the
            // other branches.
            var director = cameraPlayer.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.Play();
        }
        else if (cameraSelected == cameraPlayer1)
        {
            cameraPlayer1.SetActive(true);
            currentCamera = cameraPlayer1;
            // Per-slot player cameras return the cards to their default angle and keep the
            // director's existing wrap mode.
            changePositionCards(false);
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.Play();
        }
        else if (cameraSelected == cameraPlayer2)
        {
            cameraPlayer2.SetActive(true);
            currentCamera = cameraPlayer2;
            changePositionCards(false);
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.Play();
        }
        else if (cameraSelected == cameraPlayer3)
        {
            cameraPlayer3.SetActive(true);
            currentCamera = cameraPlayer3;
            changePositionCards(false);
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.Play();
        }
        else if (cameraSelected == cameraEnemy1)
        {
            cameraEnemy1.SetActive(true);
            currentCamera = cameraEnemy1;
            changePositionCards(false);
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            // Enemy slot cameras are forced to loop their timeline, unlike the player slot
            // cameras.
            director.extrapolationMode = DirectorWrapMode.Loop;
            director.Play();
        }
        else if (cameraSelected == cameraEnemy2)
        {
            cameraEnemy2.SetActive(true);
            currentCamera = cameraEnemy2;
            changePositionCards(false);
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.extrapolationMode = DirectorWrapMode.Loop;
            director.Play();
        }
        else if (cameraSelected == cameraEnemy3)
        {
            cameraEnemy3.SetActive(true);
            currentCamera = cameraEnemy3;
            changePositionCards(false);
            var director = currentCamera.transform.GetComponent<PlayableDirector>();
            director.initialTime = 0;
            director.extrapolationMode = DirectorWrapMode.Loop;
            director.Play();
        }
    }

    /// <summary>
    /// Reports whether a card cube has any yaw. Unity rebuilds euler angles from the stored
    /// rotation, so a card set to -90 reads back as 270 and still counts as rotated. Only a y of
    /// exactly 0 returns false.
    /// </summary>
    bool getRotationCard(GameObject cubeCard)
    {
        bool rotate = false;
        if (cubeCard.transform.eulerAngles.y != 0)
        {
            rotate = true;
        }
        return rotate;
    }

    /// <summary>
    /// Sets only the y angle of the six card cubes and keeps x and z, so any other tilt survives.
    /// With ally true, only the enemy cubes turn to -90 and rotate is ignored. With rotate true,
    /// players turn to -90 and enemies to +90. Otherwise all six return to 0.
    /// </summary>
    void changePositionCards(bool rotate, bool ally = false)
    {
        if (ally)
        {
            cubeCardEnemy1.transform.eulerAngles = new Vector3(cubeCardEnemy1.transform.eulerAngles.x, -90, cubeCardEnemy1.transform.eulerAngles.z);
            cubeCardEnemy2.transform.eulerAngles = new Vector3(cubeCardEnemy2.transform.eulerAngles.x, -90, cubeCardEnemy2.transform.eulerAngles.z);
            cubeCardEnemy3.transform.eulerAngles = new Vector3(cubeCardEnemy3.transform.eulerAngles.x, -90, cubeCardEnemy3.transform.eulerAngles.z);
        }
        else
        {
            if (rotate)
            {
                //Cambio a ataque
                cubeCardPlayer1.transform.eulerAngles = new Vector3(cubeCardPlayer1.transform.eulerAngles.x, -90, cubeCardPlayer1.transform.eulerAngles.z);
                cubeCardPlayer2.transform.eulerAngles = new Vector3(cubeCardPlayer2.transform.eulerAngles.x, -90, cubeCardPlayer2.transform.eulerAngles.z);
                cubeCardPlayer3.transform.eulerAngles = new Vector3(cubeCardPlayer3.transform.eulerAngles.x, -90, cubeCardPlayer3.transform.eulerAngles.z);
                cubeCardEnemy1.transform.eulerAngles = new Vector3(cubeCardEnemy1.transform.eulerAngles.x, 90, cubeCardEnemy1.transform.eulerAngles.z);
                cubeCardEnemy2.transform.eulerAngles = new Vector3(cubeCardEnemy2.transform.eulerAngles.x, 90, cubeCardEnemy2.transform.eulerAngles.z);
                cubeCardEnemy3.transform.eulerAngles = new Vector3(cubeCardEnemy3.transform.eulerAngles.x, 90, cubeCardEnemy3.transform.eulerAngles.z);
            }
            else
            {
                //Cambio a default
                cubeCardPlayer1.transform.eulerAngles = new Vector3(cubeCardPlayer1.transform.eulerAngles.x, 0, cubeCardPlayer1.transform.eulerAngles.z);
                cubeCardPlayer2.transform.eulerAngles = new Vector3(cubeCardPlayer2.transform.eulerAngles.x, 0, cubeCardPlayer2.transform.eulerAngles.z);
                cubeCardPlayer3.transform.eulerAngles = new Vector3(cubeCardPlayer3.transform.eulerAngles.x, 0, cubeCardPlayer3.transform.eulerAngles.z);
                cubeCardEnemy1.transform.eulerAngles = new Vector3(cubeCardEnemy1.transform.eulerAngles.x, 0, cubeCardEnemy1.transform.eulerAngles.z);
                cubeCardEnemy2.transform.eulerAngles = new Vector3(cubeCardEnemy2.transform.eulerAngles.x, 0, cubeCardEnemy2.transform.eulerAngles.z);
                cubeCardEnemy3.transform.eulerAngles = new Vector3(cubeCardEnemy3.transform.eulerAngles.x, 0, cubeCardEnemy3.transform.eulerAngles.z);
            }
        }
    }

    /// <summary>
    /// Falls back to the main camera until changeCamera has stored a current one. Unity's
    /// overloaded null check also treats a destroyed object as null. The selected object must carry
    /// a Camera component, since that component is what is returned.
    /// </summary>
    Camera getCamera()
    {
        if (currentCamera == null)
        {
            return cameraMain.transform.GetComponent<Camera>();
        }
        return currentCamera.transform.GetComponent<Camera>();
    }

    /// <summary>
    /// Starts a round. Skill statuses, selection flags, target lists and chosen skills are reset
    /// before enemies choose. Enemy choice must come after the list reset, because
    /// selectTargetEnemy clears lists that must already exist.
    /// </summary>
    void selectSkillPhase()
    {
        // selectAllies is false only in the first round, and only when currentFirstTurn is 0. It
        // is read before rounds is incremented, so rounds of 0 means the phase has not run yet.
        if (rounds == 0 && currentFirstTurn == 0)
        {
            selectAllies = false;
        }
        else
        {
            selectAllies = true;
        }
        // After this increment rounds is 1 during the first round, which the rounds > 1 check
        // below uses to skip the delayed rotation.
        rounds++;
        if (cardEntityP1 != null)
        {
            // A card under skill negation gets cantNegateSkill randomly chosen skills disabled;
            // otherwise all its skills are enabled. inactiveSkill does not re-enable the others
            // first, so a skill disabled in an earlier negated round stays off.
            if (cardEntityP1.boolNegateSkill)
            {
                inactiveSkill(cardEntityP1.getCardSkills(), cardEntityP1.cantNegateSkill);
            }
            else
            {
                activeAllSkills(cardEntityP1.getCardSkills());
            }
        }
        if (cardEntityP2 != null)
        {
            if (cardEntityP2.boolNegateSkill)
            {
                inactiveSkill(cardEntityP2.getCardSkills(), cardEntityP2.cantNegateSkill);
            }
            else
            {
                activeAllSkills(cardEntityP2.getCardSkills());
            }
        }
        if (cardEntityP3 != null) {
            if (cardEntityP3.boolNegateSkill)
            {
                inactiveSkill(cardEntityP3.getCardSkills(), cardEntityP3.cantNegateSkill);
            }
            else
            {
                activeAllSkills(cardEntityP3.getCardSkills());
            }
        }
        if (cardEntityE1 != null)
        {
            if (cardEntityE1.boolNegateSkill)
            {
                inactiveSkill(cardEntityE1.getCardSkills(), cardEntityE1.cantNegateSkill);
            }
            else
            {
                activeAllSkills(cardEntityE1.getCardSkills());
            }
        }
        if (cardEntityE2 != null)
        {
            if (cardEntityE2.boolNegateSkill)
            {
                inactiveSkill(cardEntityE2.getCardSkills(), cardEntityE2.cantNegateSkill);
            }
            else
            {
                activeAllSkills(cardEntityE2.getCardSkills());
            }
        }
        if (cardEntityE3 != null)
        {
            if (cardEntityE3.boolNegateSkill)
            {
                inactiveSkill(cardEntityE3.getCardSkills(), cardEntityE3.cantNegateSkill);
            }
            else
            {
                activeAllSkills(cardEntityE3.getCardSkills());
            }
        }
        // The per-ally selection flags start each round cleared; the all-allies check at the end
        // reads them.
        selectSkillAlly1 = false;
        selectSkillAlly2 = false;
        selectSkillAlly3 = false;
        // A card that is charging an attack keeps last round's target list, so the charged action
        // carries over. Every other present card gets a new empty list. An empty slot keeps
        // whatever list it had.
        if (cardEntityP1 != null && !cardEntityP1.boolChargeAttack)
        {
            targetsP1 = new List<String>();
        }
        if (cardEntityP2 != null && !cardEntityP2.boolChargeAttack)
        {
            targetsP2 = new List<String>();
        }
        if (cardEntityP3 != null && !cardEntityP3.boolChargeAttack)
        {
            targetsP3 = new List<String>();
        }
        if (cardEntityE1 != null && !cardEntityE1.boolChargeAttack)
        {
            targetsE1 = new List<String>();
        }
        if (cardEntityE2 != null && !cardEntityE2.boolChargeAttack)
        {
            targetsE2 = new List<String>();
        }
        if (cardEntityE3 != null && !cardEntityE3.boolChargeAttack)
        {
            targetsE3 = new List<String>();
        }
        // Chosen skills are cleared under the same rule, so a charging card keeps the skill it is
        // charging.
        if (cardEntityP1 != null && !cardEntityP1.boolChargeAttack)
        {
            usedCardSkillP1 = null;
        }
        if (cardEntityP2 != null && !cardEntityP2.boolChargeAttack)
        {
            usedCardSkillP2 = null;
        }
        if (cardEntityP3 != null && !cardEntityP3.boolChargeAttack)
        {
            usedCardSkillP3 = null;
        }
        if (cardEntityE1 != null && !cardEntityE1.boolChargeAttack)
        {
            usedCardSkillE1 = null;
        }
        if (cardEntityE2 != null && !cardEntityE2.boolChargeAttack)
        {
            usedCardSkillE2 = null;
        }
        if (cardEntityE3 != null && !cardEntityE3.boolChargeAttack)
        {
            usedCardSkillE3 = null;
        }
        // showInitMessage runs as a coroutine, so the calls below proceed without waiting for it.
        StartCoroutine(showInitMessage());
        showAllyStatus(cardEntityP1, cubeCardPlayer1, 1);
        showAllyStatus(cardEntityP2, cubeCardPlayer2, 2);
        showAllyStatus(cardEntityP3, cubeCardPlayer3, 3);
        // Enemies choose skills and targets now, and selectTargetEnemy ranks player cards by the
        // priority each holds at this moment.
        selectSkillEnemys();
        // From the second round on, the cards turn to face each other one second later instead of
        // at once.
        if (rounds > 1)
        {
            StartCoroutine(changePositionCardsDelayed());
        }
        //SI NO TODOS LOS ALIADOS PUEDE TOMAR UN TURNOS, SE PASA INMEDIATAMENTE AL SIGUIENTE FASE.
        if (selectSkillAlly1 || cardEntityP1 == null || cardEntityP1.boolChargeAttack || cardEntityP1.boolNegatePlay || (cardEntityP1 != null && cardEntityP1.isDead()))
        {
            if (selectSkillAlly2 || cardEntityP2 == null || cardEntityP2.boolChargeAttack || cardEntityP2.boolNegatePlay || (cardEntityP2 != null && cardEntityP2.isDead()))
            {
                if (selectSkillAlly3 || cardEntityP3 == null || cardEntityP3.boolChargeAttack || cardEntityP3.boolNegatePlay || (cardEntityP3 != null && cardEntityP3.isDead()))
                {
                    StartCoroutine(noTurnsChangePhaseOrder());
                }
            }
        }
    }

    /// <summary>
    /// Waits one second of scaled game time, then applies the facing layout for player and enemy
    /// cards.
    /// </summary>
    IEnumerator changePositionCardsDelayed()
    {
        yield return new WaitForSeconds(1);
        changePositionCards(true);
    }

    /// <summary>
    /// Waits two seconds, then switches to the order phase without checking whether anything
    /// changed during the wait.
    /// </summary>
    IEnumerator noTurnsChangePhaseOrder()
    {
        yield return new WaitForSeconds(2);
        changeCardGamePhase(CardGamePhase.order);
    }

    /// <summary>
    /// Enables every skill in the list; an empty list changes nothing.
    /// </summary>
    void activeAllSkills(List<CardSkill> cardSkills)
    {
        foreach (CardSkill cardSkill in cardSkills)
        {
            cardSkill.status = true;
        }
    }

    /// <summary>
    /// Disables count skills picked at random with replacement, so the same skill can be hit twice.
    /// For example, a count of 2 on three skills disables either one or two of them. A count of
    /// zero or less disables nothing. A positive count needs a non-empty list, because Range(0, 0)
    /// yields index 0.
    /// </summary>
    void inactiveSkill(List<CardSkill> cardSkills, int count)
    {
        for (int i = 0; i < count; i++)
        {
            int selected = UnityEngine.Random.Range(0, cardSkills.Count);
            cardSkills[selected].status = false;
        }
    }

    /// <summary>
    /// Picks a random skill and targets for each enemy that exists, is not charging, has a skill
    /// list and is not play-negated. Skills are copied into a fresh pool, so the filtering below
    /// never alters the card's own list.
    /// </summary>
    void selectSkillEnemys()
    {
        bool isBaseAttack = true;
        // isBaseAttack becomes false only when all three enemy slots hold live cards, and then
        // skills of type IN are removed from each pool. If any enemy slot is empty or dead, IN
        // skills stay eligible.
        if (
            cardEntityE1 != null && !cardEntityE1.isDead() &&
            cardEntityE2 != null && !cardEntityE2.isDead() &&
            cardEntityE3 != null && !cardEntityE3.isDead()
        )
        {
            isBaseAttack = false;
        }

        if (cardEntityE1 != null && !cardEntityE1.boolChargeAttack && cardEntityE1.getCardSkills() != null && !cardEntityE1.boolNegatePlay)
        {
            List<CardSkill> cardSkills = new List<CardSkill>();
            cardSkills.AddRange(cardEntityE1.getCardSkills());
            if (!isBaseAttack)
            {
                List<CardSkill> cardSkillsAux = new List<CardSkill>();
                foreach (CardSkill cardSkill in cardSkills)
                {
                    if (cardSkill.type != "IN")
                    {
                        cardSkillsAux.Add(cardSkill);
                    }
                }
                cardSkills = cardSkillsAux;
            }
            // Unless attacks are negated, a new basic attack joins the pool and competes evenly
            // with the skills. With two eligible skills, each of the three choices has a
            // one-in-three chance.
            if (!cardEntityE1.boolNegateAttack)
            {
                cardSkills.Add(getBasicAttack(cardEntityE1));
            }
            // An empty pool leaves usedCardSkillE1 unchanged and skips targeting; this happens
            // when every skill was filtered out and attacks are negated.
            if (cardSkills.Count > 0)
            {
                int execute = UnityEngine.Random.Range(0, cardSkills.Count);
                usedCardSkillE1 = cardSkills[execute];
                selectTargetEnemy("e1", usedCardSkillE1);
                Debug.Log("E1 skill: " + execute.ToString());
            }
        }
        // Same steps as for E1, writing usedCardSkillE2 and targetsE2.
        if (cardEntityE2 != null && !cardEntityE2.boolChargeAttack && cardEntityE2.getCardSkills() != null && !cardEntityE2.boolNegatePlay)
        {
            List<CardSkill> cardSkills = new List<CardSkill>();
            cardSkills.AddRange(cardEntityE2.getCardSkills());
            if (!isBaseAttack)
            {
                List<CardSkill> cardSkillsAux = new List<CardSkill>();
                foreach (CardSkill cardSkill in cardSkills)
                {
                    if (cardSkill.type != "IN")
                    {
                        cardSkillsAux.Add(cardSkill);
                    }
                }
                cardSkills = cardSkillsAux;
            }
            if (!cardEntityE2.boolNegateAttack)
            {
                cardSkills.Add(getBasicAttack(cardEntityE2));
            }
            if (cardSkills.Count > 0)
            {
                int execute = UnityEngine.Random.Range(0, cardSkills.Count);
                usedCardSkillE2 = cardSkills[execute];
                selectTargetEnemy("e2", usedCardSkillE2);
                Debug.Log("E2 skill: " + execute.ToString());
            }
        }
        // Same steps as for E1, writing usedCardSkillE3 and targetsE3.
        if (cardEntityE3 != null && !cardEntityE3.boolChargeAttack && cardEntityE3.getCardSkills() != null && !cardEntityE3.boolNegatePlay)
        {
            List<CardSkill> cardSkills = new List<CardSkill>();
            cardSkills.AddRange(cardEntityE3.getCardSkills());
            if (!isBaseAttack)
            {
                List<CardSkill> cardSkillsAux = new List<CardSkill>();
                foreach (CardSkill cardSkill in cardSkills)
                {
                    if (cardSkill.type != "IN")
                    {
                        cardSkillsAux.Add(cardSkill);
                    }
                }
                cardSkills = cardSkillsAux;
            }
            if (!cardEntityE3.boolNegateAttack)
            {
                cardSkills.Add(getBasicAttack(cardEntityE3));
            }
            if (cardSkills.Count > 0)
            {
                int execute = UnityEngine.Random.Range(0, cardSkills.Count);
                usedCardSkillE3 = cardSkills[execute];
                selectTargetEnemy("e3", usedCardSkillE3);
                Debug.Log("E3 skill: " + execute.ToString());
            }
        }
    }

    /// <summary>
    /// Builds a new skill object on each call from the card's current attack value and attribute
    /// code. Every basic attack is therefore a separate instance that reflects the card's attack at
    /// that moment.
    /// </summary>
    CardSkill getBasicAttack(CardEntity cardEntity)
    {
        return new CardSkill(
            "",
            "Ataque Basico",
            "Ataque Basico",
            cardEntity.getCard().attack,
            0,
            -10,
            1,
            false,
            cardEntity.getCard().cardAttribute.code,
            "BS"
        );
    }

    /// <summary>
    /// Fills the target list of the enemy named by code ("e1", "e2" or "e3"); any other code does
    /// nothing. The list is cleared first, so it holds only this choice. The caster's entity is
    /// read without a null check, so its slot must hold a card, as selectSkillEnemys ensures.
    /// </summary>
    void selectTargetEnemy(string code, CardSkill cardSkill)
    {
        Debug.Log("Select target enemy");
        Debug.Log("Select  ca " + cardSkill.code);
        if (code == "e1")
        {
            Debug.Log("Select target e1");
            targetsE1.Clear();
            // A skill aimed at the enemy's own side draws from the live enemy codes at random
            // without replacement. No code repeats, and the caster can pick itself.
            if (cardSkill.ally)
            {
                List<String> targetsE = new List<String>();
                if (cardEntityE1 != null && !cardEntityE1.isDead())
                {
                    targetsE.Add("e1");
                }
                if (cardEntityE2 != null && !cardEntityE2.isDead())
                {
                    targetsE.Add("e2");
                }
                if (cardEntityE3 != null && !cardEntityE3.isDead())
                {
                    targetsE.Add("e3");
                }

                // The skill's target count drops to one while the caster is blind. For example, a
                // count of 3 with only e1 and e3 alive gives both codes in random order, and the
                // loop breaks once the pool is empty.
                int uptargetskill = cardSkill.targets;
                if (cardEntityE1.boolBlind)
                {
                    uptargetskill = 1;
                }
                if (uptargetskill > 0)
                {
                    for (int i = 0; i < uptargetskill; i++)
                    {
                        if (targetsE.Count == 0)
                        {
                            break;
                        }
                        int random = UnityEngine.Random.Range(0, targetsE.Count);
                        targetsE1.Add(targetsE[random]);
                        targetsE.RemoveAt(random);
                    }
                }
            }
            else
            {
                // An offensive skill aims at live player cards, which are ranked by priority
                // rather than drawn at random.
                List<CardEntity> targets = new List<CardEntity>();
                if (cardEntityP1 != null && !cardEntityP1.isDead())
                {
                    targets.Add(cardEntityP1);
                }
                if (cardEntityP2 != null && !cardEntityP2.isDead())
                {
                    targets.Add(cardEntityP2);
                }
                if (cardEntityP3 != null && !cardEntityP3.isDead())
                {
                    targets.Add(cardEntityP3);
                }
                CardEntity auxCardEntity = null;
                Debug.Log("Select target e1 " + targets.Count.ToString());
                // This pass swaps any card with higher priority than slot 0 into slot 0. With
                // three cards it also swaps any card higher than slot 1 into slot 1. The strict
                // comparison keeps equal priorities in P1, P2, P3 order. Example: P1 at 0, P2 at 2
                // and P3 at 1 ends as P2, P3, P1.
                for (int j = 0; j < targets.Count; j++)
                {
                    if (targets.Count >= 2)
                    {
                        if (targets[0] != null && targets[j].getPriority() > targets[0].getPriority())
                        {
                            auxCardEntity = targets[0];
                            targets[0] = targets[j];
                            targets[j] = auxCardEntity;
                        }
                    }
                    if (targets.Count >= 3)
                    {
                        if (targets[0] != null && targets[1] != null && targets[j].getPriority() > targets[1].getPriority())
                        {
                            auxCardEntity = targets[1];
                            targets[1] = targets[j];
                            targets[j] = auxCardEntity;
                        }
                    }
                }
                Debug.Log("Objetivos en:");
                Debug.Log("Select target e1 " + cardSkill.targets.ToString());
                // The first N ranked codes are taken, where N is the skill's target count, or 1
                // when the caster is blind. With fewer live players than N, only those present are
                // added, and a count of zero or less adds none.
                int uptargetskill = cardSkill.targets;
                if (cardEntityE1.boolBlind)
                {
                    uptargetskill = 1;
                }
                if (uptargetskill > 0)
                {
                    for (int j = 0; j < uptargetskill; j++)
                    {
                        if(targets.Count > j) {
                            targetsE1.Add(targets[j].getCode());
                            Debug.Log(targets[j].getCode());
                        }
                    }
                }
            }
        }
        else if (code == "e2")
        {
            Debug.Log("Select target e2");
            // Same rules as for e1, writing targetsE2 and using E2's blindness.
            targetsE2.Clear();
            if (cardSkill.ally)
            {
                List<String> targetsE = new List<String>();
                if (cardEntityE1 != null && !cardEntityE1.isDead())
                {
                    targetsE.Add("e1");
                }
                if (cardEntityE2 != null && !cardEntityE2.isDead())
                {
                    targetsE.Add("e2");
                }
                if (cardEntityE3 != null && !cardEntityE3.isDead())
                {
                    targetsE.Add("e3");
                }
                int uptargetskill = cardSkill.targets;
                if (cardEntityE2.boolBlind)
                {
                    uptargetskill = 1;
                }
                for (int i = 0; i < uptargetskill; i++)
                {
                    if (targetsE.Count == 0)
                    {
                        break;
                    }
                    int random = UnityEngine.Random.Range(0, targetsE.Count);
                    targetsE2.Add(targetsE[random]);
                    targetsE.RemoveAt(random);
                }
            }
            else
            {
                // Same priority ranking as for e1, applied to the live player cards.
                List<CardEntity> targets = new List<CardEntity>();
                if (cardEntityP1 != null && !cardEntityP1.isDead())
                {
                    targets.Add(cardEntityP1);
                }
                if (cardEntityP2 != null && !cardEntityP2.isDead())
                {
                    targets.Add(cardEntityP2);
                }
                if (cardEntityP3 != null && !cardEntityP3.isDead())
                {
                    targets.Add(cardEntityP3);
                }
                CardEntity auxCardEntity = null;
                Debug.Log("Select target e2 " + targets.Count.ToString());
                for (int j = 0; j < targets.Count; j++)
                {
                    if (targets.Count >= 2)
                    {
                        if (targets[0] != null && targets[j].getPriority() > targets[0].getPriority())
                        {
                            auxCardEntity = targets[0];
                            targets[0] = targets[j];
                            targets[j] = auxCardEntity;
                        }
                    }
                    if (targets.Count >= 3)
                    {
                        if (targets[0] != null && targets[1] != null && targets[j].getPriority() > targets[1].getPriority())
                        {
                            auxCardEntity = targets[1];
                            targets[1] = targets[j];
                            targets[j] = auxCardEntity;
                        }
                    }
                }
                Debug.Log("Select target e2 " + cardSkill.targets.ToString());
                int uptargetskill = cardSkill.targets;
                if (cardEntityE2.boolBlind)
                {
                    uptargetskill = 1;
                }
                if (uptargetskill > 0)
                {
                    for (int j = 0; j < uptargetskill; j++)
                    {
                        if(targets.Count > j) {
                            targetsE2.Add(targets[j].getCode());
                        }
                    }
                }
            }
        }
        else if (code == "e3")
        {
            Debug.Log("Select target e3");
            // Same rules as for e1, writing targetsE3 and using E3's blindness.
            targetsE3.Clear();
            if (cardSkill.ally)
            {
                List<String> targetsE = new List<String>();
                if (cardEntityE1 != null && !cardEntityE1.isDead())
                {
                    targetsE.Add("e1");
                }
                if (cardEntityE2 != null && !cardEntityE2.isDead())
                {
                    targetsE.Add("e2");
                }
                if (cardEntityE3 != null && !cardEntityE3.isDead())
                {
                    targetsE.Add("e3");
                }
                int uptargetskill = cardSkill.targets;
                if (cardEntityE3.boolBlind)
                {
                    uptargetskill = 1;
                }
                for (int i = 0; i < uptargetskill; i++)
                {
                    if (targetsE.Count == 0)
                    {
                        break;
                    }
                    int random = UnityEngine.Random.Range(0, targetsE.Count);
                    targetsE3.Add(targetsE[random]);
                    targetsE.RemoveAt(random);
                }
            }
            else
            {
                // Same priority ranking as for e1, applied to the live player cards.
                List<CardEntity> targets = new List<CardEntity>();
                if (cardEntityP1 != null && !cardEntityP1.isDead())
                {
                    targets.Add(cardEntityP1);
                }
                if (cardEntityP2 != null && !cardEntityP2.isDead())
                {
                    targets.Add(cardEntityP2);
                }
                if (cardEntityP3 != null && !cardEntityP3.isDead())
                {
                    targets.Add(cardEntityP3);
                }
                CardEntity auxCardEntity = null;
                Debug.Log("Select target e3 " + targets.Count.ToString());
                for (int j = 0; j < targets.Count; j++)
                {
                    if (targets.Count >= 2)
                    {
                        if (targets[0] != null && targets[j].getPriority() > targets[0].getPriority())
                        {
                            auxCardEntity = targets[0];
                            targets[0] = targets[j];
                            targets[j] = auxCardEntity;
                        }
                    }
                    if (targets.Count >= 3)
                    {
                        if (targets[0] != null && targets[1] != null && targets[j].getPriority() > targets[1].getPriority())
                        {
                            auxCardEntity = targets[1];
                            targets[1] = targets[j];
                            targets[j] = auxCardEntity;
                        }
                    }
                }
                Debug.Log("Select target e3 " + cardSkill.targets.ToString());
                int uptargetskill = cardSkill.targets;
                if (cardEntityE3.boolBlind)
                {
                    uptargetskill = 1;
                }
                if (uptargetskill > 0)
                {
                    for (int j = 0; j < uptargetskill; j++)
                    {
                        if(targets.Count > j) {
                            targetsE3.Add(targets[j].getCode());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes priority for each live player card that has a card and a chosen skill; other
    /// cards keep their previous value. The first matching case wins: full life gives 0, a damaging
    /// skill aimed at the other side gives 1, life at or below half gives 1, and a healing ally
    /// skill gives 2. If none match, the earlier priority stays. selectTargetEnemy ranks players by
    /// this value, higher first.
    /// </summary>
    void assignPriority()
    {
        if (cardEntityP1 != null && !cardEntityP1.isDead() && cardEntityP1.getCard() != null && usedCardSkillP1 != null)
        {
            if (cardEntityP1.getLife() == cardEntityP1.getMaxLife())
            {
                cardEntityP1.setPriority(0);
            }
            else if (!usedCardSkillP1.ally && usedCardSkillP1.damage > 0)
            {
                cardEntityP1.setPriority(1);
            }
            else if (cardEntityP1.getLife() <= cardEntityP1.getMaxLife() / 2)
            {
                cardEntityP1.setPriority(1);
            }
            else if (usedCardSkillP1.ally && usedCardSkillP1.heal > 0)
            {
                cardEntityP1.setPriority(2);
            }
            // The modifiers apply to whatever the chain left, including an unchanged old value,
            // and both can apply. For example, priority 1 with cantUpPriority 2 and
            // cantDownPriority 1 ends at 2. No bounds are applied, so priority can go below zero.
            if (cardEntityP1.boolUpPriority)
            {
                cardEntityP1.setPriority(cardEntityP1.getPriority() + cardEntityP1.cantUpPriority);
            }
            if (cardEntityP1.boolDownPriority)
            {
                cardEntityP1.setPriority(cardEntityP1.getPriority() - cardEntityP1.cantDownPriority);
            }
        }
        // Same rules as for P1, using usedCardSkillP2.
        if (cardEntityP2 != null && !cardEntityP2.isDead() && cardEntityP2.getCard() != null && usedCardSkillP2 != null)
        {
            if (cardEntityP2.getLife() == cardEntityP2.getMaxLife())
            {
                cardEntityP2.setPriority(0);
            }
            else if (!usedCardSkillP2.ally && usedCardSkillP2.damage > 0)
            {
                cardEntityP2.setPriority(1);
            }
            else if (cardEntityP2.getLife() <= cardEntityP2.getMaxLife() / 2)
            {
                cardEntityP2.setPriority(1);
            }
            else if (usedCardSkillP2.ally && usedCardSkillP2.heal > 0)
            {
                cardEntityP2.setPriority(2);
            }
            if (cardEntityP2.boolUpPriority)
            {
                cardEntityP2.setPriority(cardEntityP2.getPriority() + cardEntityP2.cantUpPriority);
            }
            if (cardEntityP2.boolDownPriority)
            {
                cardEntityP2.setPriority(cardEntityP2.getPriority() - cardEntityP2.cantDownPriority);
            }
        }
        // Same rules as for P1, using usedCardSkillP3.
        if (cardEntityP3 != null && !cardEntityP3.isDead() && cardEntityP3.getCard() != null && usedCardSkillP3 != null)
        {
            if (cardEntityP3.getLife() == cardEntityP3.getMaxLife())
            {
                cardEntityP3.setPriority(0);
            }
            else if (!usedCardSkillP3.ally && usedCardSkillP3.damage > 0)
            {
                cardEntityP3.setPriority(1);
            }
            else if (cardEntityP3.getLife() <= cardEntityP3.getMaxLife() / 2)
            {
                cardEntityP3.setPriority(1);
            }
            else if (usedCardSkillP3.ally && usedCardSkillP3.heal > 0)
            {
                cardEntityP3.setPriority(2);
            }
            if (cardEntityP3.boolUpPriority)
            {
                cardEntityP3.setPriority(cardEntityP3.getPriority() + cardEntityP3.cantUpPriority);
            }
            if (cardEntityP3.boolDownPriority)
            {
                cardEntityP3.setPriority(cardEntityP3.getPriority() - cardEntityP3.cantDownPriority);
            }
        }
    }
}
