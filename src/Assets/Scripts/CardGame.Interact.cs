/*
 * Plays out one round of combat as a Unity coroutine. It first collects the skills of each side's
 * living cards, then walks `listTurns` in order and lets the card named by each code act. Each
 * action runs the card's chosen skill, plays its animations and shows its results. It then hits
 * each target in turn and handles counters, diverts, weather and form changes along the way.
 * Actors share the fields `usedCardSkill*`, `targets*`, `boolAllyKo`, `boolNoDamage` and
 * `boolDivertResult`. After every turn code has been handled, each card's effects, the weather,
 * priority and card status are advanced, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public partial class CardGame : MonoBehaviour
{
    /// <summary>
    /// Because this is an iterator, none of its body runs until it is started with StartCoroutine.
    /// Each `yield return` hands control back to Unity, for a frame or for the given number of
    /// seconds. A round with six living actors therefore takes several seconds of real time, and
    /// the fields it reads can be changed by other code between steps.
    /// </summary>
    private IEnumerator interact()
    {
        // One skill pool per acting slot. The P lists are filled from the enemy cards and the E
        // lists from the player cards, so each actor's pool holds the skills of the living
        // opposing side. The three lists of a side get the same contents but are separate List
        // objects. If `useSkill` or `applySkill` modifies the list it is handed, the other actors'
        // lists are unaffected.
        List<CardSkill> listCurrentAllSkillsP1 = new List<CardSkill>();
        List<CardSkill> listCurrentAllSkillsP2 = new List<CardSkill>();
        List<CardSkill> listCurrentAllSkillsP3 = new List<CardSkill>();
        List<CardSkill> listCurrentAllSkillsE1 = new List<CardSkill>();
        List<CardSkill> listCurrentAllSkillsE2 = new List<CardSkill>();
        List<CardSkill> listCurrentAllSkillsE3 = new List<CardSkill>();
        // A slot adds its skills only if it holds a card and that card is not dead. If E2 is dead,
        // for example, the P lists hold only E1's and E3's skills. The snapshot is taken once,
        // before any turn runs, so a card that dies during this round still has its skills in the
        // pools.
        if (this.cardEntityP1 != null && !this.cardEntityP1.isDead())
        {
            listCurrentAllSkillsE1.AddRange(this.cardEntityP1.getCardSkills());
            listCurrentAllSkillsE2.AddRange(this.cardEntityP1.getCardSkills());
            listCurrentAllSkillsE3.AddRange(this.cardEntityP1.getCardSkills());
        }
        if (this.cardEntityP2 != null && !this.cardEntityP2.isDead())
        {
            listCurrentAllSkillsE1.AddRange(this.cardEntityP2.getCardSkills());
            listCurrentAllSkillsE2.AddRange(this.cardEntityP2.getCardSkills());
            listCurrentAllSkillsE3.AddRange(this.cardEntityP2.getCardSkills());
        }
        if (this.cardEntityP3 != null && !this.cardEntityP3.isDead())
        {
            listCurrentAllSkillsE1.AddRange(this.cardEntityP3.getCardSkills());
            listCurrentAllSkillsE2.AddRange(this.cardEntityP3.getCardSkills());
            listCurrentAllSkillsE3.AddRange(this.cardEntityP3.getCardSkills());
        }
        // Enemy skills go into the player pools, mirroring the block above, with the same null and
        // death filtering.
        if (this.cardEntityE1 != null && !this.cardEntityE1.isDead())
        {
            listCurrentAllSkillsP1.AddRange(this.cardEntityE1.getCardSkills());
            listCurrentAllSkillsP2.AddRange(this.cardEntityE1.getCardSkills());
            listCurrentAllSkillsP3.AddRange(this.cardEntityE1.getCardSkills());
        }
        if (this.cardEntityE2 != null && !this.cardEntityE2.isDead())
        {
            listCurrentAllSkillsP1.AddRange(this.cardEntityE2.getCardSkills());
            listCurrentAllSkillsP2.AddRange(this.cardEntityE2.getCardSkills());
            listCurrentAllSkillsP3.AddRange(this.cardEntityE2.getCardSkills());
        }
        if (this.cardEntityE3 != null && !this.cardEntityE3.isDead())
        {
            listCurrentAllSkillsP1.AddRange(this.cardEntityE3.getCardSkills());
            listCurrentAllSkillsP2.AddRange(this.cardEntityE3.getCardSkills());
            listCurrentAllSkillsP3.AddRange(this.cardEntityE3.getCardSkills());
        }

        // `listTurns` alone sets who acts and in what order. A code is handled as many times as it
        // appears. A string other than the six known codes skips every branch and only reaches
        // `changeBarEnergy`.
        foreach (string turn in this.listTurns)
        {
            if (turn == "p1")
            {
                // The camera moves to the actor before anything is shown, so the "Derrotado",
                // "Desactivado" and result popups appear with the right card in view.
                this.changeCamera(this.cameraPlayer1);
                // A player card that is already dead takes no action. It sets `boolAllyKo`, shows
                // "Derrotado" for two seconds, and still falls through to `changeBarEnergy` below.
                if (this.cardEntityP1.isDead())
                {
                    this.boolAllyKo = true;
                    this.showResultApplySkill("p1", "Derrotado", null, "");
                    yield return new WaitForSeconds(2f);
                    this.hideResultApplySkill();
                }
                else
                {
                    // The return value of `getBoolPreInteract` is discarded. It is called before
                    // `getBoolInInteract`, so whatever it changes on the card is in place before
                    // that check.
                    this.cardEntityP1.getBoolPreInteract();
                    // When this is false the card makes no play and shows no "Desactivado"
                    // message. Control goes straight to the post-interact check.
                    if (this.cardEntityP1.getBoolInInteract())
                    {
                        // A play needs both a chosen skill and no negation on the card. If either
                        // is missing, the else branch shows "Desactivado" for one second.
                        if (this.usedCardSkillP1 != null && !this.cardEntityP1.boolNegatePlay)
                        {
                            // Yielding the nested coroutine makes this one wait until the skill
                            // animation finishes, so `useSkill` and its popup come after the
                            // animation.
                            yield return StartCoroutine(this.animateSkill(turn, this.usedCardSkillP1));
                            Debug.Log(this.usedCardSkillP1.name);
                            // `useSkill` runs against the opposing side's skill pool. A non-empty
                            // returned string is shown on the actor for one second, with an empty
                            // main text and the skill itself.
                            string result = this.cardEntityP1.useSkill(this.usedCardSkillP1, listCurrentAllSkillsP1);
                            if (result != "")
                            {
                                this.showResultApplySkill("p1", "", this.usedCardSkillP1, result);
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                            // This check reads the card after `useSkill`. With
                            // `cantTurnChargeAttack` at 2 or more the turn stops here: no weather
                            // change, no targets, no post effect. Because `continue` jumps to the
                            // next turn code, `changeBarEnergy` is not called for this turn
                            // either. At 1 or below, or with no charge flag, the attack proceeds.
                            if (this.cardEntityP1.boolChargeAttack && this.cardEntityP1.cantTurnChargeAttack > 1)
                            {
                                continue;
                            }
                            // Only the skill's own-side effect (`myEffect`) can change the
                            // weather; `obEffect` is not checked for it.
                            if (this.usedCardSkillP1.myEffect != null)
                            {
                                if (this.usedCardSkillP1.myEffect.boolChangeWeather)
                                {
                                    this.changeWeather(this.usedCardSkillP1.myEffect);
                                }
                            }
                            // A form change in either effect triggers `placeCards`, before any
                            // target is hit, so targets are resolved against the rearranged
                            // layout.
                            if ((this.usedCardSkillP1.obEffect != null && this.usedCardSkillP1.obEffect.boolChangeForm) || (this.usedCardSkillP1.myEffect != null && this.usedCardSkillP1.myEffect.boolChangeForm))
                            {
                                this.placeCards();
                            }
                            // With no targets the actor waits one second and calls
                            // `hideResultApplySkill` even though nothing new was shown in this
                            // branch.
                            if (this.targetsP1.Count > 0)
                            {
                                // The confused list is written back into the `targetsP1` field
                                // itself, not into a local copy. The shuffled targets therefore
                                // remain after this turn.
                                if (this.cardEntityP1.boolConfuse)
                                {
                                    this.targetsP1 = this.confuseListTargets(this.targetsP1);
                                }
                                foreach (string target in this.targetsP1)
                                {
                                    // A code that `codeToCardEntity` cannot resolve is skipped
                                    // without a camera move, popup or divert check, and the loop
                                    // goes on to the next target.
                                    CardEntity cardEntity = this.codeToCardEntity(target);
                                    if (cardEntity != null)
                                    {
                                        this.codeToChangeCamera(target);
                                        // Both strings start empty for each target and are filled
                                        // by reference. The first is shown as the main result text
                                        // and the second as the effect text.
                                        string resultSkill = "", resultObEffect = "";
                                        // The target receives the skill with P1 as its source and
                                        // P1's enemy-skill pool. Whatever this changes on the
                                        // target is already in place when `boolCounter` is read
                                        // below.
                                        cardEntity.applySkill(this.usedCardSkillP1, this.cardEntityP1, ref resultSkill, ref resultObEffect, listCurrentAllSkillsP1);
                                        this.showResultApplySkill(target, resultSkill, this.usedCardSkillP1, resultObEffect);
                                        Debug.Log("Objetivo > " + target);
                                        // The popup stays up while the hit animation plays and is
                                        // hidden only after the animation finishes.
                                        yield return StartCoroutine(this.animateReceiveDamage(target, this.usedCardSkillP1));
                                        this.hideResultApplySkill();
                                        // If the target counters, P1 receives its own skill, with
                                        // itself as source. The same two string variables are
                                        // passed again, so the popup shows the self-hit's output.
                                        // The `break` then ends the target loop. With targets [e1,
                                        // e2, e3] and e1 countering, e2 and e3 are never hit, and
                                        // no divert check runs for e1.
                                        if (cardEntity.boolCounter)
                                        {
                                            this.cardEntityP1.applySkill(this.usedCardSkillP1, this.cardEntityP1, ref resultSkill, ref resultObEffect, listCurrentAllSkillsP1);
                                            this.showResultApplySkill("p1", resultSkill, this.usedCardSkillP1, resultObEffect);
                                            yield return StartCoroutine(this.animateReceiveDamage("p1", this.usedCardSkillP1));
                                            hideResultApplySkill();
                                            break;
                                        }
                                        // `boolResult` is passed by value and cannot carry
                                        // anything back. A C# iterator cannot take ref or out
                                        // parameters, so the outcome of `effectDivert` is read
                                        // from the `boolDivertResult` field once the coroutine has
                                        // finished.
                                        bool boolResult = false;
                                        yield return StartCoroutine(this.effectDivert(cardEntity, this.usedCardSkillP1, this.cardEntityP1, boolResult));
                                        // A diverted hit ends the target loop, so any later
                                        // targets in `targetsP1` are not hit this turn.
                                        if (this.boolDivertResult)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                        }
                        else
                        {
                            this.showResultApplySkill("p1", "Desactivado", null, "");
                            yield return new WaitForSeconds(1f);
                            this.hideResultApplySkill();
                        }
                    }
                    // The post-interact check runs whether or not the card acted: after a normal
                    // play, after "Desactivado", and when `getBoolInInteract` was false. It is
                    // skipped only by the charge-attack `continue`.
                    if (this.cardEntityP1.getBoolPostInteract())
                    {
                        yield return this.StartCoroutine(this.animatePostEffect(turn));
                    }
                }
            }
            else if (turn == "p2")
            {
                // Same flow as p1, with P2's camera, skill, targets and enemy-skill pool.
                this.changeCamera(this.cameraPlayer2);
                // A dead P2 sets `boolAllyKo` just as P1 does, so any fallen player card met in
                // the turn order raises it.
                if (this.cardEntityP2.isDead())
                {
                    this.boolAllyKo = true;
                    this.showResultApplySkill("p2", "Derrotado", null, "");
                    yield return new WaitForSeconds(2f);
                    this.hideResultApplySkill();
                }
                else
                {
                    this.cardEntityP2.getBoolPreInteract();
                    if (this.cardEntityP2.getBoolInInteract())
                    {
                        if (this.usedCardSkillP2 != null && !this.cardEntityP2.boolNegatePlay)
                        {
                            yield return StartCoroutine(this.animateSkill(turn, this.usedCardSkillP2));
                            Debug.Log(this.usedCardSkillP2.name);
                            string result = this.cardEntityP2.useSkill(this.usedCardSkillP2, listCurrentAllSkillsP2);
                            if (result != "")
                            {
                                this.showResultApplySkill("p2", "", this.usedCardSkillP2, result);
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                            // Same charge rule as P1. `continue` skips P2's targets, post effect
                            // and `changeBarEnergy` while 2 or more charge turns remain.
                            if (this.cardEntityP2.boolChargeAttack && this.cardEntityP2.cantTurnChargeAttack > 1)
                            {
                                continue;
                            }
                            if (this.usedCardSkillP2.myEffect != null)
                            {
                                if (this.usedCardSkillP2.myEffect.boolChangeWeather)
                                {
                                    this.changeWeather(this.usedCardSkillP2.myEffect);
                                }
                            }
                            if ((this.usedCardSkillP2.obEffect != null && this.usedCardSkillP2.obEffect.boolChangeForm) || (this.usedCardSkillP2.myEffect != null && this.usedCardSkillP2.myEffect.boolChangeForm))
                            {
                                this.placeCards();
                            }
                            if (this.targetsP2.Count > 0)
                            {
                                if (this.cardEntityP2.boolConfuse)
                                {
                                    // P2's confused target list also replaces the field and
                                    // persists.
                                    this.targetsP2 = this.confuseListTargets(this.targetsP2);
                                }
                                foreach (string target in this.targetsP2)
                                {
                                    CardEntity cardEntity = this.codeToCardEntity(target);
                                    if (cardEntity != null)
                                    {
                                        this.codeToChangeCamera(target);
                                        // The local names are declared in swapped order here. The
                                        // argument positions are the same as in p1, though: the
                                        // first ref string is still the main text and the second
                                        // the effect text, so the behaviour matches.
                                        string resultObEffect = "", resultSkill = "";
                                        cardEntity.applySkill(this.usedCardSkillP2, this.cardEntityP2, ref resultObEffect, ref resultSkill, listCurrentAllSkillsP2);
                                        this.showResultApplySkill(target, resultObEffect, this.usedCardSkillP2, resultSkill);
                                        Debug.Log("Objetivo > " + target);
                                        yield return StartCoroutine(this.animateReceiveDamage(target, this.usedCardSkillP2));
                                        this.hideResultApplySkill();
                                        // A counter again makes P2 hit itself and stops the
                                        // remaining targets.
                                        if (cardEntity.boolCounter)
                                        {
                                            this.cardEntityP2.applySkill(this.usedCardSkillP2, this.cardEntityP2, ref resultObEffect, ref resultSkill, listCurrentAllSkillsP2);
                                            this.showResultApplySkill("p2", resultObEffect, this.usedCardSkillP2, resultSkill);
                                            yield return StartCoroutine(this.animateReceiveDamage("p2", this.usedCardSkillP2));
                                            hideResultApplySkill();
                                            break;
                                        }
                                        // As in p1, the divert outcome is read from
                                        // `boolDivertResult` after the nested coroutine has
                                        // finished.
                                        bool boolResult = false;
                                        yield return StartCoroutine(this.effectDivert(cardEntity, this.usedCardSkillP2, this.cardEntityP2, boolResult));
                                        if (this.boolDivertResult)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                        }
                        else
                        {
                            this.showResultApplySkill("p2", "Desactivado", null, "");
                            yield return new WaitForSeconds(1f);
                            this.hideResultApplySkill();
                        }
                    }
                    if (this.cardEntityP2.getBoolPostInteract())
                    {
                        yield return this.StartCoroutine(this.animatePostEffect(turn));
                    }
                }
            }
            else if (turn == "p3")
            {
                // Same flow as p1 for P3, with P3's camera, skill, targets and pool.
                this.changeCamera(this.cameraPlayer3);
                if (this.cardEntityP3.isDead())
                {
                    this.boolAllyKo = true;
                    this.showResultApplySkill("p3", "Derrotado", null, "");
                    yield return new WaitForSeconds(2f);
                    this.hideResultApplySkill();
                }
                else
                {
                    this.cardEntityP3.getBoolPreInteract();
                    if (this.cardEntityP3.getBoolInInteract())
                    {
                        if (this.usedCardSkillP3 != null && !this.cardEntityP3.boolNegatePlay)
                        {
                            yield return StartCoroutine(this.animateSkill(turn, this.usedCardSkillP3));
                            Debug.Log(this.usedCardSkillP3.name);
                            string result = this.cardEntityP3.useSkill(this.usedCardSkillP3, listCurrentAllSkillsP3);
                            if (result != "")
                            {
                                this.showResultApplySkill("p3", "", this.usedCardSkillP3, result);
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                            // The charge rule for P3 is read after `useSkill`, so the count
                            // `useSkill` leaves determines whether the turn stops here.
                            if (this.cardEntityP3.boolChargeAttack && this.cardEntityP3.cantTurnChargeAttack > 1)
                            {
                                continue;
                            }
                            if (this.usedCardSkillP3.myEffect != null)
                            {
                                if (this.usedCardSkillP3.myEffect.boolChangeWeather)
                                {
                                    this.changeWeather(this.usedCardSkillP3.myEffect);
                                }
                            }
                            if ((this.usedCardSkillP3.obEffect != null && this.usedCardSkillP3.obEffect.boolChangeForm) || (this.usedCardSkillP3.myEffect != null && this.usedCardSkillP3.myEffect.boolChangeForm))
                            {
                                this.placeCards();
                            }
                            if (this.targetsP3.Count > 0)
                            {
                                if (this.cardEntityP3.boolConfuse)
                                {
                                    this.targetsP3 = this.confuseListTargets(this.targetsP3);
                                }
                                foreach (string target in this.targetsP3)
                                {
                                    CardEntity cardEntity = this.codeToCardEntity(target);
                                    if (cardEntity != null)
                                    {
                                        this.codeToChangeCamera(target);
                                        string resultSkill = "", resultObEffect = "";
                                        cardEntity.applySkill(this.usedCardSkillP3, this.cardEntityP3, ref resultSkill, ref resultObEffect, listCurrentAllSkillsP3);
                                        this.showResultApplySkill(target, resultSkill, this.usedCardSkillP3, resultObEffect);
                                        Debug.Log("Objetivo > " + target);
                                        yield return StartCoroutine(this.animateReceiveDamage(target, this.usedCardSkillP3));
                                        this.hideResultApplySkill();
                                        if (cardEntity.boolCounter)
                                        {
                                            // P3 receives its own skill with itself as source,
                                            // using the same pool it attacked with.
                                            this.cardEntityP3.applySkill(this.usedCardSkillP3, this.cardEntityP3, ref resultSkill, ref resultObEffect, listCurrentAllSkillsP3);
                                            this.showResultApplySkill("p3", resultSkill, this.usedCardSkillP3, resultObEffect);
                                            yield return StartCoroutine(this.animateReceiveDamage("p3", this.usedCardSkillP3));
                                            hideResultApplySkill();
                                            break;
                                        }
                                        bool boolResult = false;
                                        yield return StartCoroutine(this.effectDivert(cardEntity, this.usedCardSkillP3, this.cardEntityP3, boolResult));
                                        if (this.boolDivertResult)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                        }
                        else
                        {
                            this.showResultApplySkill("p3", "Desactivado", null, "");
                            yield return new WaitForSeconds(1f);
                            this.hideResultApplySkill();
                        }
                    }
                    // P3's post effect depends only on `getBoolPostInteract`, not on whether a
                    // skill was used.
                    if (this.cardEntityP3.getBoolPostInteract())
                    {
                        yield return this.StartCoroutine(this.animatePostEffect(turn));
                    }
                }
            }
            else if (turn == "e1")
            {
                // Enemy turns use the enemy cameras. Unlike the player branches, a dead enemy does
                // not set `boolAllyKo`.
                this.changeCamera(this.cameraEnemy1);
                if (this.cardEntityE1.isDead())
                {
                    this.showResultApplySkill("e1", "Derrotado", null, "");
                    yield return new WaitForSeconds(2f);
                    this.hideResultApplySkill();
                }
                else
                {
                    this.cardEntityE1.getBoolPreInteract();
                    if (this.cardEntityE1.getBoolInInteract())
                    {
                        if (this.usedCardSkillE1 != null && !this.cardEntityE1.boolNegatePlay)
                        {
                            // Enemy skills are animated and used exactly as player skills are,
                            // against the player-skill pool in `listCurrentAllSkillsE1`.
                            yield return StartCoroutine(this.animateSkill(turn, this.usedCardSkillE1));
                            Debug.Log(this.usedCardSkillE1.name);
                            string result = this.cardEntityE1.useSkill(this.usedCardSkillE1, listCurrentAllSkillsE1);
                            if (result != "")
                            {
                                this.showResultApplySkill("e1", "", this.usedCardSkillE1, result);
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }

                            // The same charge rule applies to enemies. The early `continue` also
                            // skips the `boolNoDamage` check below.
                            if (this.cardEntityE1.boolChargeAttack && this.cardEntityE1.cantTurnChargeAttack > 1)
                            {
                                continue;
                            }
                            if (this.usedCardSkillE1.myEffect != null)
                            {
                                if (this.usedCardSkillE1.myEffect.boolChangeWeather)
                                {
                                    this.changeWeather(this.usedCardSkillE1.myEffect);
                                }
                            }
                            if ((this.usedCardSkillE1.obEffect != null && this.usedCardSkillE1.obEffect.boolChangeForm) || (this.usedCardSkillE1.myEffect != null && this.usedCardSkillE1.myEffect.boolChangeForm))
                            {
                                this.placeCards();
                            }
                            if (this.targetsE1.Count > 0)
                            {
                                if (this.cardEntityE1.boolConfuse)
                                {
                                    // E1's confused list is stored back in `targetsE1` and
                                    // persists.
                                    this.targetsE1 = this.confuseListTargets(this.targetsE1);
                                }
                                foreach (string target in this.targetsE1)
                                {
                                    // `code` is a plain copy of the loop variable and holds the
                                    // same target code throughout this iteration.
                                    string code = target;
                                    CardEntity cardEntity = this.codeToCardEntity(code);
                                    if (cardEntity != null)
                                    {
                                        this.codeToChangeCamera(code);
                                        string resultSkill = "", resultObEffect = "";
                                        cardEntity.applySkill(this.usedCardSkillE1, this.cardEntityE1, ref resultSkill, ref resultObEffect, listCurrentAllSkillsE1);
                                        this.showResultApplySkill(code, resultSkill, this.usedCardSkillE1, resultObEffect);
                                        Debug.Log("Objetivo > " + code);
                                        yield return StartCoroutine(this.animateReceiveDamage(code, this.usedCardSkillE1));
                                        this.hideResultApplySkill();
                                        // An enemy counter also ends E1's target loop. Since this
                                        // `break` comes before the `boolNoDamage` check, a
                                        // countered hit never sets that flag.
                                        if (cardEntity.boolCounter)
                                        {
                                            this.cardEntityE1.applySkill(this.usedCardSkillE1, this.cardEntityE1, ref resultSkill, ref resultObEffect, listCurrentAllSkillsE1);
                                            this.showResultApplySkill("e1", resultSkill, this.usedCardSkillE1, resultObEffect);
                                            yield return StartCoroutine(this.animateReceiveDamage("e1", this.usedCardSkillE1));
                                            hideResultApplySkill();
                                            break;
                                        }
                                        // As with the player branches, `boolResult` cannot carry
                                        // the result back; `boolDivertResult` is read instead.
                                        bool boolResult = false;
                                        yield return StartCoroutine(this.effectDivert(cardEntity, this.usedCardSkillE1, this.cardEntityE1, boolResult));
                                        if (this.boolDivertResult)
                                        {
                                            break;
                                        }
                                        // The enemy branches add this check. It runs only when the
                                        // hit was neither countered nor diverted and the target is
                                        // a player card. If the main result text contains a minus
                                        // sign, `boolNoDamage` becomes true. It is only ever set
                                        // to true in this method, so once set it stays true for
                                        // the rest of the round.
                                        if (code == "p1" || code == "p2" || code == "p3")
                                        {
                                            if (resultSkill.Contains("-"))
                                            {
                                                this.boolNoDamage = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                        }
                        else
                        {
                            this.showResultApplySkill("e1", "Desactivado", null, "");
                            yield return new WaitForSeconds(1f);
                            this.hideResultApplySkill();
                        }
                    }
                    if (this.cardEntityE1.getBoolPostInteract())
                    {
                        yield return this.StartCoroutine(this.animatePostEffect(turn));
                    }
                }
            }
            else if (turn == "e2")
            {
                // Same enemy flow as e1 for E2, with no `boolAllyKo` on death.
                this.changeCamera(this.cameraEnemy2);
                if (this.cardEntityE2.isDead())
                {
                    this.showResultApplySkill("e2", "Derrotado", null, "");
                    yield return new WaitForSeconds(2f);
                    this.hideResultApplySkill();
                }
                else
                {
                    this.cardEntityE2.getBoolPreInteract();
                    if (this.cardEntityE2.getBoolInInteract())
                    {
                        if (this.usedCardSkillE2 != null && !this.cardEntityE2.boolNegatePlay)
                        {
                            yield return StartCoroutine(this.animateSkill(turn, this.usedCardSkillE2));
                            Debug.Log(this.usedCardSkillE2.name);
                            string result = this.cardEntityE2.useSkill(this.usedCardSkillE2, listCurrentAllSkillsE2);
                            if (result != "")
                            {
                                this.showResultApplySkill("e2", "", this.usedCardSkillE2, result);
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                            // E2's charge rule matches the others and also bypasses the
                            // `boolNoDamage` check and `changeBarEnergy`.
                            if (this.cardEntityE2.boolChargeAttack && this.cardEntityE2.cantTurnChargeAttack > 1)
                            {
                                continue;
                            }
                            if (this.usedCardSkillE2.myEffect != null)
                            {
                                if (this.usedCardSkillE2.myEffect.boolChangeWeather)
                                {
                                    this.changeWeather(this.usedCardSkillE2.myEffect);
                                }
                            }
                            if ((this.usedCardSkillE2.obEffect != null && this.usedCardSkillE2.obEffect.boolChangeForm) || (this.usedCardSkillE2.myEffect != null && this.usedCardSkillE2.myEffect.boolChangeForm))
                            {
                                this.placeCards();
                            }
                            if (this.targetsE2.Count > 0)
                            {
                                if (this.cardEntityE2.boolConfuse)
                                {
                                    this.targetsE2 = this.confuseListTargets(this.targetsE2);
                                }
                                foreach (string target in this.targetsE2)
                                {
                                    string code = target;
                                    CardEntity cardEntity = this.codeToCardEntity(code);
                                    if (cardEntity != null)
                                    {
                                        this.codeToChangeCamera(code);
                                        // As in p2, the names are swapped but the positions are
                                        // not. `resultObEffect` here receives the main text, which
                                        // is why the minus-sign check below reads it.
                                        string resultObEffect = "", resultSkill = "";
                                        cardEntity.applySkill(this.usedCardSkillE2, this.cardEntityE2, ref resultObEffect, ref resultSkill, listCurrentAllSkillsE2);
                                        this.showResultApplySkill(code, resultObEffect, this.usedCardSkillE2, resultSkill);
                                        Debug.Log("Objetivo > " + code);
                                        yield return StartCoroutine(this.animateReceiveDamage(code, this.usedCardSkillE2));
                                        this.hideResultApplySkill();
                                        // A counter makes E2 receive its own skill and stops
                                        // further targets.
                                        if (cardEntity.boolCounter)
                                        {
                                            this.cardEntityE2.applySkill(this.usedCardSkillE2, this.cardEntityE2, ref resultObEffect, ref resultSkill, listCurrentAllSkillsE2);
                                            this.showResultApplySkill("e2", resultObEffect, this.usedCardSkillE2, resultSkill);
                                            yield return StartCoroutine(this.animateReceiveDamage("e2", this.usedCardSkillE2));
                                            hideResultApplySkill();
                                            break;
                                        }
                                        bool boolResult = false;
                                        yield return StartCoroutine(this.effectDivert(cardEntity, this.usedCardSkillE2, this.cardEntityE2, boolResult));
                                        if (this.boolDivertResult)
                                        {
                                            break;
                                        }
                                        // Same no-damage rule as e1. The string tested sits in the
                                        // same position as `resultSkill` in the e1 branch.
                                        if (code == "p1" || code == "p2" || code == "p3")
                                        {
                                            if (resultObEffect.Contains("-"))
                                            {
                                                this.boolNoDamage = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                        }
                        else
                        {
                            this.showResultApplySkill("e2", "Desactivado", null, "");
                            yield return new WaitForSeconds(1f);
                            this.hideResultApplySkill();
                        }
                    }
                    if (this.cardEntityE2.getBoolPostInteract())
                    {
                        yield return this.StartCoroutine(this.animatePostEffect(turn));
                    }
                }
            }
            else if (turn == "e3")
            {
                // Same enemy flow for E3. A dead E3 only shows "Derrotado" for two seconds.
                this.changeCamera(this.cameraEnemy3);
                if (this.cardEntityE3.isDead())
                {
                    this.showResultApplySkill("e3", "Derrotado", null, "");
                    yield return new WaitForSeconds(2f);
                    this.hideResultApplySkill();
                }
                else
                {
                    this.cardEntityE3.getBoolPreInteract();
                    if (this.cardEntityE3.getBoolInInteract())
                    {
                        if (this.usedCardSkillE3 != null && !this.cardEntityE3.boolNegatePlay)
                        {
                            yield return StartCoroutine(this.animateSkill(turn, this.usedCardSkillE3));
                            Debug.Log(this.usedCardSkillE3.name);
                            string result = this.cardEntityE3.useSkill(this.usedCardSkillE3, listCurrentAllSkillsE3);
                            if (result != "")
                            {
                                this.showResultApplySkill("e3", "", this.usedCardSkillE3, result);
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }

                            // E3's charge rule, read after `useSkill`, as in every other branch.
                            if (this.cardEntityE3.boolChargeAttack && this.cardEntityE3.cantTurnChargeAttack > 1)
                            {
                                continue;
                            }
                            if (this.usedCardSkillE3.myEffect != null)
                            {
                                if (this.usedCardSkillE3.myEffect.boolChangeWeather)
                                {
                                    this.changeWeather(this.usedCardSkillE3.myEffect);
                                }
                            }
                            if ((this.usedCardSkillE3.obEffect != null && this.usedCardSkillE3.obEffect.boolChangeForm) || (this.usedCardSkillE3.myEffect != null && this.usedCardSkillE3.myEffect.boolChangeForm))
                            {
                                this.placeCards();
                            }
                            if (this.targetsE3.Count > 0)
                            {
                                if (this.cardEntityE3.boolConfuse)
                                {
                                    this.targetsE3 = this.confuseListTargets(this.targetsE3);
                                }
                                foreach (string target in this.targetsE3)
                                {
                                    string code = target;
                                    CardEntity cardEntity = this.codeToCardEntity(code);
                                    if (cardEntity != null)
                                    {
                                        this.codeToChangeCamera(code);
                                        string resultSkill = "", resultObEffect = "";
                                        cardEntity.applySkill(this.usedCardSkillE3, this.cardEntityE3, ref resultSkill, ref resultObEffect, listCurrentAllSkillsE3);
                                        this.showResultApplySkill(code, resultSkill, this.usedCardSkillE3, resultObEffect);
                                        Debug.Log("Objetivo > " + code);
                                        yield return StartCoroutine(this.animateReceiveDamage(code, this.usedCardSkillE3));
                                        this.hideResultApplySkill();
                                        if (cardEntity.boolCounter)
                                        {
                                            // A counter makes E3 hit itself and ends its target
                                            // loop.
                                            this.cardEntityE3.applySkill(this.usedCardSkillE3, this.cardEntityE3, ref resultSkill, ref resultObEffect, listCurrentAllSkillsE3);
                                            this.showResultApplySkill("e3", resultSkill, this.usedCardSkillE3, resultObEffect);
                                            yield return StartCoroutine(this.animateReceiveDamage("e3", this.usedCardSkillE3));
                                            hideResultApplySkill();
                                            break;
                                        }
                                        bool boolResult = false;
                                        yield return StartCoroutine(this.effectDivert(cardEntity, this.usedCardSkillE3, this.cardEntityE3, boolResult));
                                        if (this.boolDivertResult)
                                        {
                                            break;
                                        }
                                        // A player target whose main result contains a minus sign
                                        // sets `boolNoDamage`, as in the other enemy branches.
                                        if (code == "p1" || code == "p2" || code == "p3")
                                        {
                                            if (resultSkill.Contains("-"))
                                            {
                                                this.boolNoDamage = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                yield return new WaitForSeconds(1f);
                                this.hideResultApplySkill();
                            }
                        }
                        else
                        {
                            this.showResultApplySkill("e3", "Desactivado", null, "");
                            yield return new WaitForSeconds(1f);
                            this.hideResultApplySkill();
                        }
                    }
                    if (this.cardEntityE3.getBoolPostInteract())
                    {
                        yield return this.StartCoroutine(this.animatePostEffect(turn));
                    }
                }
            }
            // Runs once for every turn code processed, dead actors included. It is skipped only by
            // the charge-attack `continue`.
            this.changeBarEnergy(turn);
        }
        // Once the whole turn order has played out, every card present advances its effects, dead
        // or alive. This happens only after all turns, so no card's effects advance mid-round.
        if (this.cardEntityP1 != null)
        {
            this.cardEntityP1.nextEffect();
        }
        if (this.cardEntityP2 != null)
        {
            this.cardEntityP2.nextEffect();
        }
        if (this.cardEntityP3 != null)
        {
            this.cardEntityP3.nextEffect();
        }
        if (this.cardEntityE1 != null)
        {
            this.cardEntityE1.nextEffect();
        }
        if (this.cardEntityE2 != null)
        {
            this.cardEntityE2.nextEffect();
        }
        if (this.cardEntityE3 != null)
        {
            this.cardEntityE3.nextEffect();
        }
        // These three run last and in this order, so the weather step sees the cards' advanced
        // effects and `verifyCardStatus` sees the new priority. This is the end of the round as
        // seen from this method.
        this.nextTurnWeather();
        this.assignPriority();
        this.verifyCardStatus();
    }
}
