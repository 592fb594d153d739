/*
 * Runs the battle's timed visual sequences as coroutines on the shared CardGame state: a skill's
 * camera and effect animation, post-turn damage and money effects, a target's hit reaction, and
 * the redirection of a skill onto another random card. Six board slots are addressed by the codes
 * p1–p3 and e1–e3. codeToCardEntity and codeToChangeCamera map each code to its slot's CardEntity
 * and camera, and each animation looks up its cube and Resources timelines from the same code.
 * Timelines are rebuilt before their outputs are set to config_vel so the chosen playback speed
 * applies, and each sequence waits on WaitForSeconds before removing its panels and spawned
 * effects. effectDivert starts animateReceiveDamage and waits for it, then publishes its outcome
 * through boolDivertResult because a coroutine cannot return a value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public partial class CardGame: MonoBehaviour {

    /// <summary>
    /// Coroutine that may send a skill aimed at cardEntityTarget to a different living card
    /// instead. The outcome is written to the boolDivertResult field at the end, and callers read
    /// it after the coroutine finishes. Assigning the statusDivertReturn parameter only changes the
    /// local copy. When cardEntityTarget is null, the incoming statusDivertReturn value is passed
    /// through unchanged.
    /// </summary>
    IEnumerator effectDivert(CardEntity cardEntityTarget, CardSkill cardSkill, CardEntity cardEntity, bool statusDivertReturn) {
        // "Ally" and "opponent" are relative to the target's side, not to the attacker: for a
        // target on the p side, allies are the other living p slots and opponents are the living e
        // slots.
        List<string> targetsAlly = new List<string>();
        List<string> targetsOponent = new List<string>();

        // Builds both candidate lists, skipping the target's own code, empty slots and dead cards.
        // Example: target p2 with all six cards alive gives allies [p1, p3] and opponents [e1, e2,
        // e3]. A target whose code is outside p1–e3 leaves both lists empty.
        if (cardEntityTarget!= null && (cardEntityTarget.getCode().Equals("p1") || cardEntityTarget.getCode().Equals("p2") || cardEntityTarget.getCode().Equals("p3"))){
            if (!cardEntityTarget.getCode().Equals("p1") && cardEntityP1 != null && !cardEntityP1.isDead()) targetsAlly.Add("p1");
            if (!cardEntityTarget.getCode().Equals("p2") && cardEntityP2 != null && !cardEntityP2.isDead()) targetsAlly.Add("p2");
            if (!cardEntityTarget.getCode().Equals("p3") && cardEntityP3 != null && !cardEntityP3.isDead()) targetsAlly.Add("p3");
            if (!cardEntityTarget.getCode().Equals("e1") && cardEntityE1 != null && !cardEntityE1.isDead()) targetsOponent.Add("e1");
            if (!cardEntityTarget.getCode().Equals("e2") && cardEntityE2 != null && !cardEntityE2.isDead()) targetsOponent.Add("e2");
            if (!cardEntityTarget.getCode().Equals("e3") && cardEntityE3 != null && !cardEntityE3.isDead()) targetsOponent.Add("e3");
        }else if (cardEntityTarget !=null && (cardEntityTarget.getCode().Equals("e1") || cardEntityTarget.getCode().Equals("e2") || cardEntityTarget.getCode().Equals("e3"))){
            if (!cardEntityTarget.getCode().Equals("e1") && cardEntityE1 != null && !cardEntityE1.isDead()) targetsAlly.Add("e1");
            if (!cardEntityTarget.getCode().Equals("e2") && cardEntityE2 != null && !cardEntityE2.isDead()) targetsAlly.Add("e2");
            if (!cardEntityTarget.getCode().Equals("e3") && cardEntityE3 != null && !cardEntityE3.isDead()) targetsAlly.Add("e3");
            if (!cardEntityTarget.getCode().Equals("p1") && cardEntityP1 != null && !cardEntityP1.isDead()) targetsOponent.Add("p1");
            if (!cardEntityTarget.getCode().Equals("p2") && cardEntityP2 != null && !cardEntityP2.isDead()) targetsOponent.Add("p2");
            if (!cardEntityTarget.getCode().Equals("p3") && cardEntityP3 != null && !cardEntityP3.isDead()) targetsOponent.Add("p3");
        }

        // A divert happens only when the target has divert enabled, has charges left, and the
        // skill's own obEffect is absent or does not itself carry the divert flag.
        if (cardEntityTarget !=null && cardEntityTarget.boolDivert && ((cardSkill.obEffect != null && !cardSkill.obEffect.boolDivert)|| (cardSkill.obEffect == null)) && cardEntityTarget.cantAttacksDivert > 0){
            // boolDivertAlly selects whether the skill lands on a random card from the target's
            // own side or from the opposite side.
            if (cardEntityTarget.boolDivertAlly){
                if (targetsAlly.Count > 0){
                    // Random.Range with int bounds excludes the maximum, so i always indexes an
                    // existing entry. With two candidates it is 0 or 1.
                    int i = Random.Range(0, targetsAlly.Count);
                    string targetKeyAleatory = targetsAlly[i];
                    Debug.Log("divert " + targetKeyAleatory);
                    CardEntity cardEntityDivert = codeToCardEntity(targetKeyAleatory);
                    if (cardEntityDivert != null){
                        Debug.Log("divert " + cardEntityDivert);
                        string reasonResult = "";
                        string reasonResultClass = "";
                        // The skill is applied with the original caster as source. The applySkill
                        // call fills reasonResult and reasonResultClass by ref, and those two
                        // strings feed the result popup shown next.
                        cardEntityDivert.applySkill(cardSkill, cardEntity, ref reasonResult, ref reasonResultClass, null);
                        showResultApplySkill(targetKeyAleatory, reasonResult, cardSkill, reasonResultClass);
                        // Waits for the hit animation on the new target to finish before the popup
                        // is hidden, so the result text stays visible for the whole animation.
                        yield return StartCoroutine(animateReceiveDamage(targetKeyAleatory,cardSkill));
                        hideResultApplySkill();
                        // Set only when a card actually received the skill. If the chosen list was
                        // empty, the incoming value is kept.
                        statusDivertReturn = true;
                    }
                }
            }else{
                if (targetsOponent.Count > 0){
                    int i = Random.Range(0, targetsOponent.Count);
                    string targetKeyAleatory = targetsOponent[i];
                    Debug.Log("divert " + targetKeyAleatory);
                    CardEntity cardEntityDivert = codeToCardEntity(targetKeyAleatory);
                    if (cardEntityDivert != null){
                        Debug.Log("divert " + cardEntityDivert);
                        string reasonResult = "";
                        string reasonResultClass = "";
                        cardEntityDivert.applySkill(cardSkill, cardEntity, ref reasonResult, ref reasonResultClass, null);
                        showResultApplySkill(targetKeyAleatory, reasonResult, cardSkill, reasonResultClass);
                        yield return StartCoroutine(animateReceiveDamage(targetKeyAleatory,cardSkill));
                        hideResultApplySkill();
                        statusDivertReturn = true;
                    }
                }
            }
            // One divert charge is spent per qualifying call, even if no candidate card existed.
            // Example: cantAttacksDivert 2 becomes 1, and once it reaches 0 the condition above
            // stops diverting.
            cardEntityTarget.cantAttacksDivert -= 1;
        }else if (cardEntityTarget != null){
            // The target exists but could not divert, so the result is forced to false regardless
            // of the value passed in.
            statusDivertReturn = false;
        }
        Debug.Log("divert " + statusDivertReturn);
        boolDivertResult = statusDivertReturn;
    }

    /// <summary>
    /// Produces a list with one random slot code per entry of listTargets. Only the input's Count
    /// is used, not its contents. Codes may repeat and may name empty or dead slots. Example: an
    /// input of two entries could yield [e3, e3]. An empty input returns an empty list.
    /// </summary>
    private List<string> confuseListTargets(List<string> listTargets) {
        List<string> listRetorno = new List<string>();
        for (int i = 0; i < listTargets.Count; i++) {
            // Integer Random.Range(0, 6) yields 0 through 5, so every pass adds exactly one of the
            // six codes.
            int index = Random.Range(0, 6);
            if (index == 0){
                listRetorno.Add("p1");
            }else if (index == 1){
                listRetorno.Add("p2");
            }else if (index == 2){
                listRetorno.Add("p3");
            }else if (index == 3){
                listRetorno.Add("e1");
            }else if (index == 4){
                listRetorno.Add("e2");
            }else if (index == 5){
                listRetorno.Add("e3");
            }
        }
        return listRetorno;
    }
    
    /// <summary>
    /// Coroutine for the acting card's skill. It resolves that card's cube, camera timelines and
    /// entity from its slot code, then plays the skill camera and skill presentation. After that it
    /// performs an IN summon, shows the skill name, and finally restores the idle camera loop and
    /// the base sprite. An unknown turn code leaves currentCube and currentCardEntity null.
    /// </summary>
    IEnumerator animateSkill(string turn, CardSkill cardSkill) {
        GameObject currentCube = null;
        PlayableAsset playableAsset = null;
        PlayableAsset playableAssetSkill = null;
        PlayableAsset playableAssetSkillInit = null;
        CardEntity currentCardEntity = null;
        bool isAllySkill = false;
        switch (turn) {
            case "p1":
                currentCube = cubeCardPlayer1;
                playableAsset = Resources.Load("Playable/cameraPlayer1Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraPlayer1ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraPlayer1ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityP1;
                isAllySkill = true;
                break;
            case "p2":
                currentCube = cubeCardPlayer2;
                playableAsset = Resources.Load("Playable/cameraPlayer2Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraPlayer2ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraPlayer2ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityP2;
                isAllySkill = true;
                break;
            case "p3":
                currentCube = cubeCardPlayer3;
                playableAsset = Resources.Load("Playable/cameraPlayer3Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraPlayer3ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraPlayer3ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityP3;
                isAllySkill = true;
                break;
            case "e1":
                currentCube = cubeCardEnemy1;
                playableAsset = Resources.Load("Playable/cameraEnemy1Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraEnemy1ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraEnemy1ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityE1;
                isAllySkill = false;
                break;
            case "e2":
                currentCube = cubeCardEnemy2;
                playableAsset = Resources.Load("Playable/cameraEnemy2Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraEnemy2ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraEnemy2ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityE2;
                isAllySkill = false;
                break;
            case "e3":
                currentCube = cubeCardEnemy3;
                playableAsset = Resources.Load("Playable/cameraEnemy3Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraEnemy3ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraEnemy3ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityE3;
                isAllySkill = false;
                break;
        }

        // A charging turn is one where the skill's myEffect charges and cantTurnChargeAttack is
        // below 1. On such a turn the skill camera and skill presentation are skipped, and the
        // name panel shows a loading text instead of the skill name.
        bool boolChargeAttack = false;
        if (cardSkill.myEffect != null && cardSkill.myEffect.boolChargeAttack && currentCardEntity.cantTurnChargeAttack < 1){
            boolChargeAttack = true;
        }

        // Only type IN changes layout: changePositionCards receives true plus the inverse of
        // isAllySkill, so an enemy IN passes (true, true) and an ally IN passes (true, false). The
        // layout is reset with (false, false) at the end of this coroutine.
        switch (cardSkill.type) {
            case "IN":
                if (!isAllySkill){
                    changePositionCards(true, true);
                }else{
                    changePositionCards(true, false);
                }
            break;
            case "BS":
            break;
            case "SK":
            break;
            case "AS":
            break;
            case "SS":
            break;
            case "MS":
            break;
        }

        // The director sits on currentCamera, so the skill timeline plays on whichever camera is
        // active at this point.
        PlayableDirector playableDirectorM = currentCamera.transform.GetComponent<PlayableDirector>();
        if (playableDirectorM != null && playableAssetSkill != null && !boolChargeAttack) {
            // Hold keeps the camera on the timeline's last frame during the wait, instead of
            // snapping back or looping.
            playableDirectorM.extrapolationMode = DirectorWrapMode.Hold;

            if (cardSkill.type == "IN"){
                playableDirectorM.playableAsset = playableAssetSkillInit;
            }else{
                playableDirectorM.playableAsset = playableAssetSkill;
            }
            
            // RebuildGraph must come before the speed loop: it creates the playableGraph whose
            // outputs receive config_vel, and Play then runs at that speed.
            playableDirectorM.RebuildGraph();
            for(int i = 0; i < playableDirectorM.playableGraph.GetOutputCount(); i++){
                playableDirectorM.playableGraph.GetOutput(i).GetSourcePlayable().SetSpeed(config_vel);
            }
            playableDirectorM.initialTime = 0;
            playableDirectorM.Play();
        }
        // timeShowAttack gives the camera move its time before any summon or presentation appears.
        yield return new WaitForSeconds(timeShowAttack);

        // IN summons fill the first empty slot of the caster's side, checked in order 1, 2, 3. If
        // the side is full, nothing is summoned.
        if (cardSkill.type == "IN"){
            if (isAllySkill){
                // Two passes use the same order and nothing changes a slot in between, so the code
                // given to Init always matches the slot assigned. Example: P1 present and P2 empty
                // gives code p2, and the new entity is stored in cardEntityP2.
                if (cardEntityP1 == null || cardEntityP2 == null || cardEntityP3 == null){
                    CardEntity newCardEntity = new CardEntity();
                    string codeSummon = "";
                    bool bSummon = true;
                    if (cardEntityP1 == null && bSummon){
                        codeSummon = "p1";
                        bSummon = false;
                    }
                    if (cardEntityP2 == null && bSummon){
                        codeSummon = "p2";
                        bSummon = false;
                    }
                    if (cardEntityP3 == null && bSummon){
                        codeSummon = "p3";
                        bSummon = false;
                    }
                    // On the ally side Init runs only when the skill carries a summon. The entity
                    // is placed in the slot either way.
                    if (cardSkill.summon != null){
                        newCardEntity.Init(cardSkill.summon, codeSummon);
                    }

                    bSummon = true;
                    if (cardEntityP1 == null && bSummon){
                        cardEntityP1 = newCardEntity;
                        bSummon = false;
                    }
                    if (cardEntityP2 == null && bSummon){
                        cardEntityP2 = newCardEntity;
                        bSummon = false;
                    }
                    if (cardEntityP3 == null && bSummon){
                        cardEntityP3 = newCardEntity;
                        bSummon = false;
                    }
                    // placeCards runs after the slot assignment so that the new entity is
                    // included.
                    placeCards();
                }
            }else{
                if (cardEntityE1 == null || cardEntityE2 == null || cardEntityE3 == null){
                    CardEntity newCardEntity = new CardEntity();
                    string codeSummon = "";
                    bool bSummon = true;
                    if (cardEntityE1 == null && bSummon){
                        codeSummon = "e1";
                        bSummon = false;
                    }
                    if (cardEntityE2 == null && bSummon){
                        codeSummon = "e2";
                        bSummon = false;
                    }
                    if (cardEntityE3 == null && bSummon){
                        codeSummon = "e3";
                        bSummon = false;
                    }
                    // On the enemy side Init is called with cardSkill.summon without a null check.
                    newCardEntity.Init(cardSkill.summon, codeSummon);

                    bSummon = true;
                    if (cardEntityE1 == null && bSummon){
                        cardEntityE1 = newCardEntity;
                        bSummon = false;
                    }
                    if (cardEntityE2 == null && bSummon){
                        cardEntityE2 = newCardEntity;
                        bSummon = false;
                    }
                    if (cardEntityE3 == null && bSummon){
                        cardEntityE3 = newCardEntity;
                        bSummon = false;
                    }
                    placeCards();
                }
            }
        }

        if (currentCardEntity.getCard().spriteBaseAttack != null){
            currentCube.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = currentCardEntity.getCard().spriteBaseAttack;
        }
        
        // The skill-name panel is created under pointCreationBottom with world position kept. Its
        // scale is reset to 1 after parenting so it is not resized by the parent's scale.
        GameObject prefabPanelM = Resources.Load("prefabs/CardGame/pnlSkillName") as GameObject;
        GameObject pointCreationSkillName = cnvCardGame.transform.Find("pointCreationBottom").gameObject;
        GameObject pnlSkillName = Instantiate(prefabPanelM, pointCreationSkillName.transform.position, Quaternion.identity);
        pnlSkillName.transform.SetParent(pointCreationSkillName.transform, true);
        pnlSkillName.transform.localScale = new Vector3(1,1,1);

        if (boolChargeAttack){
            pnlSkillName.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = "...cargando...";
        }else{
            pnlSkillName.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = cardSkill.name;
        }

        Button btnContinuar = pnlSkillName.GetComponent<Button>();
        
        // The presentation takes its colour from the skill's attribute through GameManager and is
        // spawned at the caster's pointCreationSkill. That point is also where cleanup looks for
        // spawned children.
        if (!boolChargeAttack && cardSkill.skillPresentation != null) {
            CardAttribute attribute = GameManager.sharedInstance.getAttribute(cardSkill.attributeCode);
            
            GameObject sp = Utils.createSkillPresentation(
                cardSkill.skillPresentation, 
                currentCube.transform.Find("pointCreationSkill").gameObject, 
                isAllySkill, 
                attribute.attributeColor, 
                cardSkill.skillSprite
            );
            // IN presentations are turned 90 degrees around world Y. Enemy presentations are
            // turned 180 degrees so they face the player side.
            if (cardSkill.type == "IN"){
                sp.transform.Rotate(0, 90, 0, Space.World);
            }else if (!isAllySkill){
                sp.transform.Rotate(0, 180, 0, Space.World);
            }
            var pdSpriteSkillP = sp.transform.Find("spriteSkill").GetComponent<PlayableDirector>();
            pdSpriteSkillP.RebuildGraph();
            for(int i = 0; i < pdSpriteSkillP.playableGraph.GetOutputCount(); i++){
                pdSpriteSkillP.playableGraph.GetOutput(i).GetSourcePlayable().SetSpeed(config_vel);
            }
            pdSpriteSkillP.initialTime = 0;
            pdSpriteSkillP.Play();
        }

        // timeAttackSeconds is how long the name panel and skill effect stay up before teardown.
        yield return new WaitForSeconds(timeAttackSeconds);

        Destroy(pnlSkillName);

        // Destroys everything spawned under pointCreationSkill, including the presentation created
        // above.
        foreach (Transform hijo in currentCube.transform.Find("pointCreationSkill").transform){
            Destroy(hijo.gameObject);
        }

        currentCube.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = currentCardEntity.getCard().spriteBase;

        // Returns the camera to its idle timeline for this slot, looping from the start, replacing
        // the held skill timeline.
        if (playableDirectorM != null) {
            playableDirectorM.extrapolationMode = DirectorWrapMode.Loop;
            playableDirectorM.playableAsset = playableAsset;
            playableDirectorM.initialTime = 0;
            playableDirectorM.Play();
        }

        // Undoes the IN layout change made before the animation.
        if (cardSkill.type == "IN"){
            changePositionCards(false, false);
        }
    }
    
    /// <summary>
    /// Coroutine for effects that hit the card in the given slot itself: optional damage-over-time
    /// and optional money consumption. It focuses that card's camera, spends about one second on
    /// each stage, and restores the camera's previous timeline at the end. It uses
    /// currentCardEntity without a null check, so the slot must be occupied.
    /// </summary>
    IEnumerator animatePostEffect(string turn) {
        codeToChangeCamera(turn);

        GameObject currentCube = null;
        PlayableAsset playableAsset = null;
        PlayableAsset playableAssetSkill = null;
        PlayableAsset playableAssetSkillInit = null;
        CardEntity currentCardEntity = null;
        bool isAllySkill = false;
        switch (turn) {
            case "p1":
                currentCube = cubeCardPlayer1;
                playableAsset = Resources.Load("Playable/cameraPlayer1Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraPlayer1ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraPlayer1ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityP1;
                isAllySkill = true;
                break;
            case "p2":
                currentCube = cubeCardPlayer2;
                playableAsset = Resources.Load("Playable/cameraPlayer2Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraPlayer2ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraPlayer2ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityP2;
                isAllySkill = true;
                break;
            case "p3":
                currentCube = cubeCardPlayer3;
                playableAsset = Resources.Load("Playable/cameraPlayer3Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraPlayer3ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraPlayer3ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityP3;
                isAllySkill = true;
                break;
            case "e1":
                currentCube = cubeCardEnemy1;
                playableAsset = Resources.Load("Playable/cameraEnemy1Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraEnemy1ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraEnemy1ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityE1;
                isAllySkill = false;
                break;
            case "e2":
                currentCube = cubeCardEnemy2;
                playableAsset = Resources.Load("Playable/cameraEnemy2Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraEnemy2ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraEnemy2ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityE2;
                isAllySkill = false;
                break;
            case "e3":
                currentCube = cubeCardEnemy3;
                playableAsset = Resources.Load("Playable/cameraEnemy3Timeline") as PlayableAsset;
                playableAssetSkill = Resources.Load("Playable/cameraEnemy3ActiveSkillTimeline") as PlayableAsset;
                playableAssetSkillInit = Resources.Load("Playable/cameraEnemy3ActiveSkill_IN_Timeline") as PlayableAsset;
                currentCardEntity = cardEntityE3;
                isAllySkill = false;
                break;
        }
        // The director's current asset is saved before the skill timeline is assigned, so the
        // exact asset can be put back at the end.
        PlayableAsset playableAssetLast = null;
        PlayableDirector playableDirectorM = currentCamera.transform.GetComponent<PlayableDirector>();
        if (playableDirectorM != null && playableAssetSkill != null) {
            playableAssetLast = playableDirectorM.playableAsset;
            playableDirectorM.extrapolationMode = DirectorWrapMode.Hold;
            playableDirectorM.playableAsset = playableAssetSkill;
            playableDirectorM.initialTime = 0;
        }
       
        // Holds the focus on the card for one second before any effect text appears.
        yield return new WaitForSeconds(1f);

        GameObject prefabPanelM = Resources.Load("prefabs/CardGame/pnlSkillName") as GameObject;
        GameObject pointCreationSkillName = cnvCardGame.transform.Find("pointCreationBottom").gameObject;
        GameObject pnlSkillName = Instantiate(prefabPanelM, pointCreationSkillName.transform.position, Quaternion.identity);
        pnlSkillName.transform.SetParent(pointCreationSkillName.transform, true);
        pnlSkillName.transform.localScale = new Vector3(1,1,1);
        
        string spriteName = "";
        // When a damage effect is active, damageEffect is applied through receiveDamage and its
        // amount is shown in the panel header. Example: damageEffect 7 shows "7".
        if (currentCardEntity.boolDamageEffect){
            currentCardEntity.receiveDamage(currentCardEntity.damageEffect);

            pnlSkillName.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = currentCardEntity.damageEffect.ToString();
            // Spawns the effect visual from spriteDamageEffect under the card's
            // pointCreationSkill. It is removed there by the cleanup loop further down.
            GameObject sp = Utils.createEffectPresentation(currentCardEntity.spriteDamageEffect,
                spriteName, 
                currentCube.transform.Find("pointCreationSkill").gameObject
            );

            var pdSpriteSkillP = sp.transform.Find("spriteSkill").GetComponent<PlayableDirector>();
            
            if (!isAllySkill){
                sp.transform.Rotate(0, 180, 0, Space.World);
            }
            pdSpriteSkillP.initialTime = 0;
            yield return new WaitForSeconds(1f);
        }
        Destroy(pnlSkillName);

        // Money consumption adds cantConsumeMoney to the running total and shows both values.
        // Example: cantConsumeMoney 5 with totalConsumeMoney 10 shows " - 5 MONEY" and then "
        // Total: - 15 MONEY".
        if (currentCardEntity.boolConsumeMoney){
            GameObject prefabPanelM2 = Resources.Load("prefabs/CardGame/pnlSkillName") as GameObject;
            GameObject pointCreationSkillName2 = cnvCardGame.transform.Find("pointCreationBottom").gameObject;
            GameObject pnlSkillName2 = Instantiate(prefabPanelM2, pointCreationSkillName2.transform.position, Quaternion.identity);
            pnlSkillName2.transform.SetParent(pointCreationSkillName2.transform, true);
            pnlSkillName2.transform.localScale = new Vector3(1,1,1);

            // totalConsumeMoney accumulates across calls. It is increased before display, so the
            // total shown includes this turn.
            currentCardEntity.totalConsumeMoney += currentCardEntity.cantConsumeMoney;
            pnlSkillName2.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = " - " + currentCardEntity.cantConsumeMoney.ToString() + " MONEY";
            yield return new WaitForSeconds(1.5f);
            pnlSkillName2.transform.Find("lblHeader").gameObject.GetComponent<Text>().text = " Total: - " + currentCardEntity.totalConsumeMoney.ToString() + " MONEY";
            
            yield return new WaitForSeconds(0.5f);
            Destroy(pnlSkillName2);
        }
        
        // Clears any effect presentation spawned at this card, whether or not a damage effect ran.
        foreach (Transform hijo in currentCube.transform.Find("pointCreationSkill").transform){
            Destroy(hijo.gameObject);
        }

        currentCube.GetComponent<Transform>().Find("spriteCharacter").gameObject.GetComponent<SpriteRenderer>().sprite = currentCardEntity.getCard().spriteBase;


        // Restores the saved timeline only if one was saved. If no director or skill asset was
        // found, the camera was never changed.
        if (playableAssetLast != null) {
            PlayableDirector playableDirectorLast = currentCamera.transform.GetComponent<PlayableDirector>();
            playableDirectorLast.playableAsset = playableAssetLast;
        }
    }
    
    /// <summary>
    /// Coroutine that plays the hit reaction of the card in slot turn. A weather-changing skill
    /// only switches to the main camera. An ally skill plays no hit animation and no sound. In
    /// every case the coroutine waits timeAttackSeconds and then clears effects if a cube was
    /// resolved.
    /// </summary>
    IEnumerator animateReceiveDamage(string turn, CardSkill cardSkill) {
        GameObject currentCube = null;
        PlayableAsset playableAsset = null;
        CardEntity cardEntityAnim = null;

        if (cardSkill.obEffect != null && cardSkill.obEffect.boolChangeWeather){
            changeCamera(cameraMain);
        }else if (!cardSkill.ally){
            // Chooses the slot's cube, its receive-damage timeline and its entity. An unknown code
            // leaves currentCube null.
            switch (turn) {
                case "p1":
                    currentCube = cubeCardPlayer1;
                    playableAsset = Resources.Load("Playable/cubeCardPlayer1ReceiveDamageTimeline") as PlayableAsset;
                    cardEntityAnim = cardEntityP1;
                    break;
                case "p2":
                    currentCube = cubeCardPlayer2;
                    playableAsset = Resources.Load("Playable/cubeCardPlayer2ReceiveDamageTimeline") as PlayableAsset;
                    cardEntityAnim = cardEntityP2;
                    break;
                case "p3":
                    currentCube = cubeCardPlayer3;
                    playableAsset = Resources.Load("Playable/cubeCardPlayer3ReceiveDamageTimeline") as PlayableAsset;
                    cardEntityAnim = cardEntityP3;
                    break;
                case "e1":
                    currentCube = cubeCardEnemy1;
                    playableAsset = Resources.Load("Playable/cubeCardEnemy1ReceiveDamageTimeline") as PlayableAsset;
                    cardEntityAnim = cardEntityE1;
                    break;
                case "e2":
                    currentCube = cubeCardEnemy2;
                    playableAsset = Resources.Load("Playable/cubeCardEnemy2ReceiveDamageTimeline") as PlayableAsset;
                    cardEntityAnim = cardEntityE2;
                    break;
                case "e3":
                    currentCube = cubeCardEnemy3;
                    playableAsset = Resources.Load("Playable/cubeCardEnemy3ReceiveDamageTimeline") as PlayableAsset;
                    cardEntityAnim = cardEntityE3;
                    break;
            }

            // The card is activated and the camera moved to its slot before the hit timeline
            // starts, so the reaction is visible.
            activateCard(cardEntityAnim, currentCube);
            codeToChangeCamera(turn);

            // The hit timeline plays on the cube's own director, not the camera's. It uses Hold
            // and the config_vel speed, set after RebuildGraph as in animateSkill.
            var playableDirector = currentCube.transform.GetComponent<PlayableDirector>();
            if (playableDirector != null && playableAsset != null) {
                playableDirector.extrapolationMode = DirectorWrapMode.Hold;
                playableDirector.playableAsset = playableAsset;

                playableDirector.RebuildGraph();
                for(int i = 0; i < playableDirector.playableGraph.GetOutputCount(); i++){
                    playableDirector.playableGraph.GetOutput(i).GetSourcePlayable().SetSpeed(config_vel);
                }
                playableDirector.initialTime = 0;
                playableDirector.Play();
            }
            
            // The sound is tiered by skill damage: 1–10 plays hit_min, anything above 10 plays
            // hit, and 0 or negative plays nothing. Volume is set to config_sfx on the shared
            // canvas AudioSource before each one-shot.
            if (cardSkill.damage > 0 && cardSkill.damage <= 10) {
                var audioSource = cnvCardGame.GetComponent<AudioSource>();
                audioSource.volume = config_sfx;
                AudioClip audioClip = Resources.Load("Sounds/hit_min") as AudioClip;
                audioSource.PlayOneShot(audioClip);
            }else if (cardSkill.damage > 10 && cardSkill.damage <= 30) {
                var audioSource = cnvCardGame.GetComponent<AudioSource>();
                audioSource.volume = config_sfx;
                AudioClip audioClip = Resources.Load("Sounds/hit") as AudioClip;
                audioSource.PlayOneShot(audioClip);
            }else if (cardSkill.damage > 30) {
                var audioSource = cnvCardGame.GetComponent<AudioSource>();
                audioSource.volume = config_sfx;
                AudioClip audioClip = Resources.Load("Sounds/hit") as AudioClip;
                audioSource.PlayOneShot(audioClip);
            }
        }
        // Runs in every branch, so callers that wait on this coroutine are paused for at least
        // timeAttackSeconds.
        yield return new WaitForSeconds(timeAttackSeconds);

        // Cleanup is skipped when no cube was resolved, which is the case for weather and ally
        // skills.
        if (currentCube!=null && currentCube.transform.Find("pointCreationSkill")!=null){
            foreach (Transform hijo in currentCube.transform.Find("pointCreationSkill").transform){
                Destroy(hijo.gameObject);
            }
        }
    }
    
    /// <summary>
    /// Moves the game to its next phase from the number of living cards on each side. Empty and
    /// dead slots both count as gone.
    /// </summary>
    void verifyCardStatus() {
        int countP = 0;
        int countE = 0;
        if (cardEntityP1 != null && !cardEntityP1.isDead()) countP++;
        if (cardEntityP2 != null && !cardEntityP2.isDead()) countP++;
        if (cardEntityP3 != null && !cardEntityP3.isDead()) countP++;
        if (cardEntityE1 != null && !cardEntityE1.isDead()) countE++;
        if (cardEntityE2 != null && !cardEntityE2.isDead()) countE++;
        if (cardEntityE3 != null && !cardEntityE3.isDead()) countE++;
        // Lose is checked first, so if both sides are wiped out in the same step the result is
        // lose, not win.
        if (countP == 0){
            sharedInstance.changeCardGamePhase(CardGamePhase.lose);
        }else if (countE == 0){
            sharedInstance.changeCardGamePhase(CardGamePhase.win);
        }else{
            sharedInstance.changeCardGamePhase(CardGamePhase.selectSkill);
        }
    }

    /// <summary>
    /// Maps a slot code to that slot's entity. It returns null both for unknown codes and for empty
    /// slots, so callers check for null either way.
    /// </summary>
    CardEntity codeToCardEntity(string code) {
        if (code == "p1"){
            return cardEntityP1;
        }else if (code == "p2"){
            return cardEntityP2;
        }else if (code == "p3"){
            return cardEntityP3;
        }else if (code == "e1"){
            return cardEntityE1;
        }else if (code == "e2"){
            return cardEntityE2;
        }else if (code == "e3"){
            return cardEntityE3;
        }
        return null;
    }

    /// <summary>
    /// Switches to the camera dedicated to a slot. An unrecognised code leaves the current camera
    /// as it is.
    /// </summary>
    void codeToChangeCamera(string code) {
        if (code == "p1"){
            changeCamera(cameraPlayer1);
        }else if (code == "p2"){
            changeCamera(cameraPlayer2);
        }else if (code == "p3"){
            changeCamera(cameraPlayer3);
        }else if (code == "e1"){
            changeCamera(cameraEnemy1);
        }else if (code == "e2"){
            changeCamera(cameraEnemy2);
        }else if (code == "e3"){
            changeCamera(cameraEnemy3);
        }
    }
}
