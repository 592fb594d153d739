/*
 * Holds the battle state of one card: current life and energy, speed, priority, order, alive and
 * active flags, and many positive and negative statuses, each a flag with turn counters or
 * amounts. applyEffect copies an effect onto the entity, useSkill spends energy and applies a
 * skill's self effect, and applySkill resolves a skill used by another entity against this one,
 * reading that attacker's modifiers. nextEffect counts durations down and clears one-shot flags,
 * so statuses only expire when it is called. The reset methods clear statuses in bulk or one at a
 * time, and getCard and getCardSkills return the changed form when one is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardEntity
{
    /// <summary>
    /// Base card set by Init or Change; getCard returns cardChangeForm instead while that is
    /// non-null, so most reads should go through getCard rather than this field.
    /// </summary>
    Card card;
    /// <summary>
    /// Speed starts at 4 and is only changed through setSpeed; the speed statuses below are stored
    /// but never applied to it here.
    /// </summary>
    int life, energy, speed = 4;
    /// <summary>
    /// boolInInteract starts true, while the pre- and post-interact flags start false.
    /// </summary>
    bool active, dead, boolInInteract = true;
    //Prioridad de acción del Skill escojido
    //PreInteract -> Post Interact ->  Interact
    //Attaq React Into Interact
    int priority;
    /// <summary>
    /// Identifier given to Init and returned unchanged by getCode.
    /// </summary>
    string code;
    /// <summary>
    /// Only stored and returned through setOrder and getOrder.
    /// </summary>
    int order;
    //Para saber si se realiza la acciones de la habilidad antes de la interaccion
    bool boolPreInteract;
    //Para saber si se realiza la acciones de la habilidad despues de la interaccion
    bool boolPostInteract;
    //Para saber si el entity tiene adicionalmente un ataque esquividado
    bool boolAttackReact;

    #region CharacterStatus

    //Contar ataque
    public bool boolCounter;
    /// <summary>
    /// Turns the counter stays active; applySkill returns "COUNTER" for any damaging skill while
    /// boolCounter is set.
    /// </summary>
    public int cantTurnCounter;

    //Desviar ataque
    public bool boolDivert;
    /// <summary>
    /// Turns left for the divert status; when nextEffect brings it to zero or below it also clears
    /// the attack count and ally flag.
    /// </summary>
    public int cantTurnDivert;
    public int cantAttacksDivert; //Para indicar que solo desvia los próximos X ataques
    public bool boolDivertAlly; //Para indicar que se desviar a un compañero y résta 1 de los cantAttacksDivert

    //Proteccion
    public bool boolShield;
    /// <summary>
    /// Hits the shield still blocks; applySkill decrements it once per damaging skill it stops.
    /// </summary>
    public int cantShield;
    /// <summary>
    /// Turns the shield lasts, independent of how many hits it has left.
    /// </summary>
    public int cantTurnShield;

    //X cantidad de ataques
    public int cantAttacks;

    //KO en la proxímo ataque
    public bool boolKo;
    /// <summary>
    /// Chance in percent; applySkill treats 100 or more as a certain KO and otherwise rolls against
    /// it.
    /// </summary>
    public double porcKo;


    //Cambiar Clima
    public bool boolChangeWeather;
    /// <summary>
    /// Turns the weather lasts; its expiry in nextEffect also clears the KO, confuse, blind,
    /// negate-attack and negate-skill flags.
    /// </summary>
    public int cantTurnChangeWeather;

    //Romper Escudo
    public bool boolBreakShield;

    //No puede obtener MONEY
    public bool boolCantGainMoney;
    /// <summary>
    /// Amount tied to the money block; cleared with its flag on the next nextEffect call.
    /// </summary>
    public int cantGainMoney;

    //No puede usar contraataques
    public bool boolNoCounter;

    //Mejora ataque
    public bool boolUpAttack;
    /// <summary>
    /// Flat amount added by applySkill to damage dealt by this entity as attacker.
    /// </summary>
    public int cantUpAttack;
    /// <summary>
    /// Turns the attack bonus lasts before nextEffect clears it.
    /// </summary>
    public int cantTurnUpAttack;

    //Mejora Velocidad de acción
    public bool boolUpSpeed;
    public int cantUpSpeed; //Velocidad que Aumenta
    public int cantTurnUpSpeed; //Por cuanto tiempo

    //Puede copiar habilidad del rival
    public bool boolCopySkill;
    /// <summary>
    /// Turns the copy status lasts; on expiry nextEffect also drops copySkill.
    /// </summary>
    public int cantTurnCopySkill;
    /// <summary>
    /// Skill copied from a rival; getCardSkills appends it after the card's own skills.
    /// </summary>
    public CardSkill copySkill;

    //Mejora de prioridad de acción
    public bool boolUpPriority;
    public int cantUpPriority; //Prioridad que Aumenta
    public int cantTurnUpPriority; //Por cuanto tiempo

    //Empeora de prioridad de acción
    public bool boolDownPriority;
    public int cantDownPriority; //Prioridad que Baja
    public int cantTurnDownPriority; //Por cuanto tiempo

    //Carga de ataque siguiente
    public bool boolChargeAttack;
    /// <summary>
    /// Turns the charge lasts; while charging, useSkill spends no energy and applySkill doubles
    /// this entity's outgoing damage.
    /// </summary>
    public int cantTurnChargeAttack;

    //Cambia de Forma
    public bool boolChangeForm;
    /// <summary>
    /// Turns the changed form lasts before nextEffect restores the base card.
    /// </summary>
    public int cantTurnChangeForm;
    /// <summary>
    /// When non-null, replaces the base card in getCard, getMaxLife, getMaxEnergy and
    /// getCardSkills.
    /// </summary>
    public Card cardChangeForm;

    #endregion

    #region NegativeStatus

    //Daño por Efecto
    public bool boolDamageEffect;
    /// <summary>
    /// Turns the damage-over-time status lasts.
    /// </summary>
    public int cantTurnDamageEffect;
    /// <summary>
    /// Half the damage received when the status was applied, using integer division: 15 damage
    /// gives 7.
    /// </summary>
    public int damageEffect;
    /// <summary>
    /// Sprite taken from the effect that applied the damage status.
    /// </summary>
    public Sprite spriteDamageEffect;

    //Negativo para ataques
    public bool boolNegateAttack;
    /// <summary>
    /// Turns the attack negation lasts.
    /// </summary>
    public int cantTurnNegateAttack;
    /// <summary>
    /// Percentage kept with the negation and cleared with it.
    /// </summary>
    public double porcNegateAttack;

    //Negativo para Invocar
    public bool boolNegatePlay;
    /// <summary>
    /// Turns the play negation lasts.
    /// </summary>
    public int cantTurnNegatePlay;

    //Confundido
    public bool boolConfuse;
    /// <summary>
    /// Turns the confusion lasts.
    /// </summary>
    public int cantTurnConfuse;

    //Negativo para habilidades
    public bool boolNegateSkill;
    /// <summary>
    /// Amount stored with the skill negation and cleared with it.
    /// </summary>
    public int cantNegateSkill;
    /// <summary>
    /// Turns the skill negation lasts.
    /// </summary>
    public int cantTurnNegateSkill;

    //Consumir MONEY
    public bool boolConsumeMoney; //Si debe MONEY
    public int cantConsumeMoney; //Cantidad de MONEY a descontar si tiene
    public int cantTurnConsumeMoney; //Cantidad de turnos
    public int totalConsumeMoney; //Acumulación de deuda

    //Necesita dinero para activar efecto
    public bool boolNeedMoney;
    /// <summary>
    /// Threshold that totalConsumeMoney must strictly exceed before useSkill applies the
    /// money-gated multiplier and KO.
    /// </summary>
    public int cantNeedMoney;
    /// <summary>
    /// Multiplier applySkill applies to this entity's outgoing damage when above zero; 20 damage
    /// with 1.5 becomes 30 before other modifiers.
    /// </summary>
    public float multDamage;

    //Baja velocidad de acción
    public bool boolNegativeSpeed;
    public int cantNegativeSpeed; //Velocidad que baja
    public int cantTurnNegativeSpeed; //Por cuanto tiempo

    //Baja de ataque
    public bool boolDownAttack;
    /// <summary>
    /// Flat amount applySkill subtracts from damage dealt by this entity as attacker, never taking
    /// it below zero.
    /// </summary>
    public int cantDownAttack;
    /// <summary>
    /// Turns the attack reduction lasts.
    /// </summary>
    public int cantTurnDownAttack;

    //Baja Velocidad de ataque
    public bool boolDownSpeed;
    /// <summary>
    /// Amount stored with the speed reduction and cleared with it.
    /// </summary>
    public int cantDownSpeed;
    /// <summary>
    /// Turns the speed reduction lasts.
    /// </summary>
    public int cantTurnDownSpeed;

    //Ceguera
    //Fallando Habilidades
    public bool boolBlind;
    /// <summary>
    /// Turns the blindness lasts.
    /// </summary>
    public int cantTurnBlind;

    #endregion


    /// <summary>
    /// Clears every positive and negative status in the same way as resetPositiveStatus followed by
    /// resetNegativeStatus; damageEffect, spriteDamageEffect, the money-need fields,
    /// cantTurnConsumeMoney and totalConsumeMoney keep their values.
    /// </summary>
    public void resetAllStatus()
    {
        boolCounter = false;
        cantTurnCounter = 0;

        boolDivert = false;
        cantTurnDivert = 0;
        cantAttacksDivert = 0;
        boolDivertAlly = false;

        boolShield = false;
        cantShield = 0;
        cantTurnShield = 0;

        cantAttacks = 0;

        boolKo = false;
        porcKo = 0;

        boolChangeWeather = false;
        cantTurnChangeWeather = 0;

        boolBreakShield = false;

        boolCantGainMoney = false;
        cantGainMoney = 0;

        boolNoCounter = false;

        boolUpAttack = false;
        cantUpAttack = 0;
        cantTurnUpAttack = 0;

        boolUpSpeed = false;
        cantUpSpeed = 0;
        cantTurnUpSpeed = 0;

        boolCopySkill = false;
        cantTurnCopySkill = 0;
        copySkill = null;

        //Mejora de prioridad de acción
        boolUpPriority = false;
        cantUpPriority = 0;
        cantTurnUpPriority = 0;

        //Empeora de prioridad de acción
        boolDownPriority = false;
        cantDownPriority = 0;
        cantTurnDownPriority = 0;

        boolChargeAttack = false;
        cantTurnChargeAttack = 0;

        boolChangeForm = false;
        cantTurnChangeForm = 0;
        cardChangeForm = null;


        //Negative

        boolDamageEffect = false;
        cantTurnDamageEffect = 0;

        boolNegateAttack = false;
        cantTurnNegateAttack = 0;
        porcNegateAttack = 0;

        boolNegatePlay = false;
        cantTurnNegatePlay = 0;

        boolConfuse = false;
        cantTurnConfuse = 0;

        boolNegateSkill = false;
        cantNegateSkill = 0;
        cantTurnNegateSkill = 0;

        boolConsumeMoney = false;
        cantConsumeMoney = 0;

        boolNegativeSpeed = false;
        cantNegativeSpeed = 0;
        cantTurnNegativeSpeed = 0;

        boolDownAttack = false;
        cantDownAttack = 0;
        cantTurnDownAttack = 0;

        boolDownSpeed = false;
        cantDownSpeed = 0;
        cantTurnDownSpeed = 0;

        boolBlind = false;
        cantTurnBlind = 0;
    }

    /// <summary>
    /// Removes only the first active negative status, checked in a fixed order from
    /// damage-over-time to blindness, then returns; when none is active nothing changes. Calling it
    /// repeatedly removes statuses one by one in that order.
    /// </summary>
    public void resetOneNegativeStatus()
    {
        if (boolDamageEffect)
        {
            boolDamageEffect = false;
            cantTurnDamageEffect = 0;
            return;
        }

        if (boolNegateAttack)
        {
            boolNegateAttack = false;
            cantTurnNegateAttack = 0;
            porcNegateAttack = 0;
            return;
        }

        if (boolNegatePlay)
        {
            boolNegatePlay = false;
            cantTurnNegatePlay = 0;
            return;
        }

        if (boolConfuse)
        {
            boolConfuse = false;
            cantTurnConfuse = 0;
            return;
        }

        if (boolNegateSkill)
        {
            boolNegateSkill = false;
            cantNegateSkill = 0;
            cantTurnNegateSkill = 0;
            return;
        }

        if (boolConsumeMoney)
        {
            boolConsumeMoney = false;
            cantConsumeMoney = 0;
            return;
        }

        if (boolNegativeSpeed)
        {
            boolNegativeSpeed = false;
            cantNegativeSpeed = 0;
            cantTurnNegativeSpeed = 0;
            return;
        }

        if (boolDownAttack)
        {
            boolDownAttack = false;
            cantDownAttack = 0;
            cantTurnDownAttack = 0;
            return;
        }

        if (boolDownSpeed)
        {
            boolDownSpeed = false;
            cantDownSpeed = 0;
            cantTurnDownSpeed = 0;
            return;
        }

        if (boolBlind)
        {
            boolBlind = false;
            cantTurnBlind = 0;
            return;
        }            
       
    }

    /// <summary>
    /// Clears every negative status flag with its counters and amounts, leaving positive statuses
    /// untouched.
    /// </summary>
    public void resetNegativeStatus()
    {
        //Negative
        boolDamageEffect = false;
        cantTurnDamageEffect = 0;

        boolNegateAttack = false;
        cantTurnNegateAttack = 0;
        porcNegateAttack = 0;

        boolNegatePlay = false;
        cantTurnNegatePlay = 0;

        boolConfuse = false;
        cantTurnConfuse = 0;

        boolNegateSkill = false;
        cantNegateSkill = 0;
        cantTurnNegateSkill = 0;

        boolConsumeMoney = false;
        cantConsumeMoney = 0;

        boolNegativeSpeed = false;
        cantNegativeSpeed = 0;
        cantTurnNegativeSpeed = 0;

        boolDownAttack = false;
        cantDownAttack = 0;
        cantTurnDownAttack = 0;

        boolDownSpeed = false;
        cantDownSpeed = 0;
        cantTurnDownSpeed = 0;

        boolBlind = false;
        cantTurnBlind = 0;
    }

    /// <summary>
    /// Clears every positive status, including the copied skill and the changed form, so getCard
    /// falls back to the base card afterwards.
    /// </summary>
    public void resetPositiveStatus()
    {
        boolCounter = false;
        cantTurnCounter = 0;

        boolDivert = false;
        cantTurnDivert = 0;
        cantAttacksDivert = 0;
        boolDivertAlly = false;

        boolShield = false;
        cantShield = 0;
        cantTurnShield = 0;

        cantAttacks = 0;

        boolKo = false;
        porcKo = 0;

        boolChangeWeather = false;
        cantTurnChangeWeather = 0;

        boolBreakShield = false;

        boolCantGainMoney = false;
        cantGainMoney = 0;

        boolNoCounter = false;

        boolUpAttack = false;
        cantUpAttack = 0;
        cantTurnUpAttack = 0;

        boolUpSpeed = false;
        cantUpSpeed = 0;
        cantTurnUpSpeed = 0;

        boolCopySkill = false;
        cantTurnCopySkill = 0;
        copySkill = null;

        //Mejora de prioridad de acción
        boolUpPriority = false;
        cantUpPriority = 0;
        cantTurnUpPriority = 0;

        //Empeora de prioridad de acción
        boolDownPriority = false;
        cantDownPriority = 0;
        cantTurnDownPriority = 0;

        boolChargeAttack = false;
        cantTurnChargeAttack = 0;

        boolChangeForm = false;
        cantTurnChangeForm = 0;
        cardChangeForm = null;
    }

    /// <summary>
    /// Copies each status enabled in cardEffect onto this entity, but only when that status is not
    /// already active, so an active status is neither refreshed nor stacked. Returns true if at
    /// least one status was written; damage feeds the damage-over-time amount and cardNewForm
    /// supplies the form card.
    /// </summary>
    public bool applyEffect(CardEffect cardEffect, int damage, Card cardNewForm = null)
    {
        bool applied = false;
        if (cardEffect.boolCounter && !boolCounter)
        {
            boolCounter = cardEffect.boolCounter;
            cantTurnCounter = cardEffect.cantTurnCounter;
            applied = true;
        }

        if (cardEffect.boolDivert && !boolDivert)
        {
            boolDivert = cardEffect.boolDivert;
            cantTurnDivert = cardEffect.cantTurnDivert;
            cantAttacksDivert = cardEffect.cantAttacksDivert;
            boolDivertAlly = cardEffect.boolDivertAlly;
            applied = true;
        }

        if (cardEffect.boolShield && !boolShield)
        {
            boolShield = cardEffect.boolShield;
            cantShield = cardEffect.cantShield;
            cantTurnShield = cardEffect.cantTurnShield;
            applied = true;
        }

        // Attack count is taken only for values above 1 and, unlike the flags, overwrites any
        // current value.
        if (cardEffect.cantAttacks > 1)
        {
            cantAttacks = cardEffect.cantAttacks;
            applied = true;
        }

        if (cardEffect.boolKo && !boolKo)
        {
            boolKo = cardEffect.boolKo;
            porcKo = cardEffect.porcKo;
            applied = true;
        }

        if (cardEffect.boolChangeWeather && !boolChangeWeather)
        {
            boolChangeWeather = cardEffect.boolChangeWeather;
            cantTurnChangeWeather = cardEffect.cantTurnChangeWeather;

            // Weather also writes these statuses straight from the effect, whether or not they are
            // active, and even when the effect has them off.
            boolKo = cardEffect.boolKo;
            porcKo = cardEffect.porcKo;
            boolConfuse = cardEffect.boolConfuse;
            cantTurnConfuse = cardEffect.cantTurnConfuse;
            boolBlind = cardEffect.boolBlind;
            cantTurnBlind = cardEffect.cantTurnBlind;
            boolNegateAttack = cardEffect.boolNegateAttack;
            cantTurnNegateAttack = cardEffect.cantTurnNegateAttack;
            porcNegateAttack = cardEffect.porcNegateAttack;
            boolNegateSkill = cardEffect.boolNegateSkill;
            cantNegateSkill = cardEffect.cantNegateSkill;
            cantTurnNegateSkill = cardEffect.cantTurnNegateSkill;

            applied = true;
        }

        if (cardEffect.boolBreakShield && !boolBreakShield)
        {
            boolBreakShield = cardEffect.boolBreakShield;
            applied = true;
        }

        if (cardEffect.boolCantGainMoney && !boolCantGainMoney)
        {
            boolCantGainMoney = cardEffect.boolCantGainMoney;
            cantGainMoney = cardEffect.cantGainMoney;
            applied = true;
        }

        if (cardEffect.boolNoCounter && !boolNoCounter)
        {
            boolNoCounter = cardEffect.boolNoCounter;
            applied = true;
        }

        if (cardEffect.boolUpAttack && !boolUpAttack)
        {
            boolUpAttack = cardEffect.boolUpAttack;
            cantUpAttack = cardEffect.cantUpAttack;
            cantTurnUpAttack = cardEffect.cantTurnUpAttack;
            applied = true;
        }

        if (cardEffect.boolUpSpeed && !boolUpSpeed)
        {
            boolUpSpeed = cardEffect.boolUpSpeed;
            cantUpSpeed = cardEffect.cantUpSpeed;
            cantTurnUpSpeed = cardEffect.cantTurnUpSpeed;
            applied = true;
        }

        if (cardEffect.boolCopySkill && !boolCopySkill)
        {
            boolCopySkill = cardEffect.boolCopySkill;
            cantTurnCopySkill = cardEffect.cantTurnCopySkill;            
            applied = true;
        }

        if (cardEffect.boolUpPriority && !boolUpPriority)
        {
            boolUpPriority = cardEffect.boolUpPriority;
            cantUpPriority = cardEffect.cantUpPriority;
            cantTurnUpPriority = cardEffect.cantTurnUpPriority;
            applied = true;
        }

        if (cardEffect.boolDownPriority && !boolDownPriority)
        {
            boolDownPriority = cardEffect.boolDownPriority;
            cantDownPriority = cardEffect.cantDownPriority;
            cantTurnDownPriority = cardEffect.cantTurnDownPriority;
            applied = true;
        }

        if (cardEffect.boolChargeAttack && !boolChargeAttack)
        {
            boolChargeAttack = cardEffect.boolChargeAttack;
            cantTurnChargeAttack = cardEffect.cantTurnChargeAttack;
            applied = true;
        }

        if (cardEffect.boolChangeForm && !boolChangeForm && cardNewForm != null)
        {
            boolChangeForm = cardEffect.boolChangeForm;
            cantTurnChangeForm = cardEffect.cantTurnChangeForm;
            cardChangeForm = cardNewForm;
            applied = true;
        }

        if (cardEffect.boolDamageEffect && !boolDamageEffect)
        {            
            // Marks the entity for a post-interaction step so the damage-over-time can act after
            // the interaction.
            setBoolPostInteract(true);
            boolDamageEffect = cardEffect.boolDamageEffect;
            cantTurnDamageEffect = cardEffect.cantTurnDamageEffect;
            // Integer half of the damage passed in; applySkill passes 0 when the hit was lethal,
            // so a defeated target gets no damage-over-time.
            damageEffect = (damage)/2;
            spriteDamageEffect = cardEffect.sprite;
            applied = true;
        }

        if (cardEffect.boolNegateAttack && !boolNegateAttack)
        {
            boolNegateAttack = cardEffect.boolNegateAttack;
            cantTurnNegateAttack = cardEffect.cantTurnNegateAttack;
            porcNegateAttack = cardEffect.porcNegateAttack;
            applied = true;
        }

        if (cardEffect.boolNegatePlay && !boolNegatePlay)
        {
            boolNegatePlay = cardEffect.boolNegatePlay;
            cantTurnNegatePlay = cardEffect.cantTurnNegatePlay;
            applied = true;
        }

        if (cardEffect.boolConfuse && !boolConfuse)
        {
            boolConfuse = cardEffect.boolConfuse;
            cantTurnConfuse = cardEffect.cantTurnConfuse;
            applied = true;
        }

        if (cardEffect.boolNegateSkill && !boolNegateSkill)
        {
            boolNegateSkill = cardEffect.boolNegateSkill;
            cantNegateSkill = cardEffect.cantNegateSkill;
            cantTurnNegateSkill = cardEffect.cantTurnNegateSkill;
            applied = true;
        }

        if (cardEffect.boolConsumeMoney && !boolConsumeMoney)
        {
            boolConsumeMoney = cardEffect.boolConsumeMoney;
            cantConsumeMoney = cardEffect.cantConsumeMoney;
            cantTurnConsumeMoney = cardEffect.cantTurnConsumeMoney;
            // Like the damage-over-time, money consumption flags the entity for post-interaction
            // processing.
            setBoolPostInteract(true);
            applied = true;
        }

        if (cardEffect.boolNegativeSpeed && !boolNegativeSpeed)
        {
            boolNegativeSpeed = cardEffect.boolNegativeSpeed;
            cantNegativeSpeed = cardEffect.cantNegativeSpeed;
            cantTurnNegativeSpeed = cardEffect.cantTurnNegativeSpeed;
            applied = true;
        }

        if (cardEffect.boolDownAttack && !boolDownAttack)
        {
            boolDownAttack = cardEffect.boolDownAttack;
            cantDownAttack = cardEffect.cantDownAttack;
            cantTurnDownAttack = cardEffect.cantTurnDownAttack;
            applied = true;
        }

        if (cardEffect.boolDownSpeed && !boolDownSpeed)
        {
            boolDownSpeed = cardEffect.boolDownSpeed;
            cantDownSpeed = cardEffect.cantDownSpeed;
            cantTurnDownSpeed = cardEffect.cantTurnDownSpeed;
            applied = true;
        }

        if (cardEffect.boolBlind && !boolBlind)
        {
            boolBlind = cardEffect.boolBlind;            
            cantTurnBlind = cardEffect.cantTurnBlind;
            applied = true;
        }

        return applied;
    }

    /// <summary>
    /// Per-turn tick: timed statuses lose one turn and are cleared once their counter reaches zero
    /// or below, so a status applied with 2 turns lasts two calls and one applied with 0 turns
    /// clears on the first call. One-shot statuses (KO, break shield, money block, no counter,
    /// money need, attack count) are cleared on every call.
    /// </summary>
    public void nextEffect()
    {
        if (boolCounter)
        {
            cantTurnCounter--;
            if (cantTurnCounter <= 0)
            {
                boolCounter = false;
                cantTurnCounter = 0;
            }
        }

        if (boolDivert)
        {
            cantTurnDivert--;
            if (cantTurnDivert <= 0)
            {
                boolDivert = false;
                cantTurnDivert = 0;
                cantAttacksDivert = 0;
                boolDivertAlly = false;
            }
        }

        if (boolShield)
        {
            cantTurnShield--;
            if (cantTurnShield <= 0)
            {
                boolShield = false;
                cantShield = 0;
                cantTurnShield = 0;
            }
        }

        

        // Extra attacks last for a single tick.
        if (cantAttacks > 1)
        {
            cantAttacks = 0;
        }

        //Defecto
        if (boolKo)
        {
            // KO lasts a single tick regardless of porcKo.
            boolKo = false;
            porcKo = 0;
        }

        if (boolChangeWeather)
        {
            // Weather counts down before the negative blocks below, so when it expires here the
            // statuses it cleared are skipped by their own blocks in the same call.
            cantTurnChangeWeather--;

            if (cantTurnChangeWeather <= 0)
            {
                boolChangeWeather = false;

                boolKo = false;
                porcKo = 0;

                boolConfuse = false;
                boolBlind = false;
                boolNegateAttack = false;
                boolNegateSkill = false;
            }
        }

        if (boolBreakShield)
        {
            boolBreakShield = false;
        }

        if (boolCantGainMoney)
        {
            boolCantGainMoney = false;
            cantGainMoney = 0;
        }

        if (boolNoCounter)
        {
            boolNoCounter = false;
        }

        if (boolUpAttack)
        {
            cantTurnUpAttack--;
            if (cantTurnUpAttack <= 0)
            {
                boolUpAttack = false;
                cantUpAttack = 0;
                cantTurnUpAttack = 0;
            }
        }

        if (boolUpSpeed)
        {
            cantTurnUpSpeed--;
            if (cantTurnUpSpeed <= 0)
            {
                boolUpSpeed = false;
                cantUpSpeed = 0;
                cantTurnUpSpeed = 0;
            }
        }

        if (boolCopySkill)
        {
            cantTurnCopySkill--;
            if (cantTurnCopySkill <= 0)
            {
                boolCopySkill = false;
                cantTurnCopySkill = 0;
                copySkill = null;
            }
        }

        if (boolUpPriority)
        {
            cantTurnUpPriority--;
            if (cantTurnUpPriority <= 0)
            {
                boolUpPriority = false;
                cantUpPriority = 0;
                cantTurnUpPriority = 0;
            }
        }

        if (boolDownPriority)
        {
            cantTurnDownPriority--;
            if (cantTurnDownPriority <= 0)
            {
                boolDownPriority = false;
                cantDownPriority = 0;
                cantTurnDownPriority = 0;
            }
        }


        if (boolChargeAttack)
        {
            cantTurnChargeAttack--;
            if (cantTurnChargeAttack <= 0)
            {
                boolChargeAttack = false;
                cantTurnChargeAttack = 0;
            }
        }

        if (boolChangeForm)
        {
            cantTurnChangeForm--;
            if (cantTurnChangeForm <= 0)
            {
                boolChangeForm = false;
                cantTurnChangeForm = 0;
                cardChangeForm = null;
            }
        }



        //Negativo

        if (boolDamageEffect)
        {
            cantTurnDamageEffect--;
            if (cantTurnDamageEffect <= 0)
            {
                boolDamageEffect = false;
                cantTurnDamageEffect = 0;
            }
        }

        if (boolNegateAttack)
        {
            cantTurnNegateAttack--;
            if (cantTurnNegateAttack <= 0)
            {
                boolNegateAttack = false;
                cantTurnNegateAttack = 0;
                porcNegateAttack = 0;
            }
        }

        if (boolNegatePlay)
        {
            cantTurnNegatePlay--;
            if (cantTurnNegatePlay <= 0)
            {
                boolNegatePlay = false;
                cantTurnNegatePlay = 0;
            }
        }

        if (boolConfuse)
        {
            cantTurnConfuse--;
            if (cantTurnConfuse <= 0)
            {
                boolConfuse = false;
                cantTurnConfuse = 0;
            }
        }

        if (boolNegateSkill)
        {
            cantTurnNegateSkill--;
            if (cantTurnNegateSkill <= 0)
            {
                boolNegateSkill = false;
                cantNegateSkill = 0;
                cantTurnNegateSkill = 0;
            }
        }

        if (boolConsumeMoney)
        {
            cantTurnConsumeMoney--;
            if (cantTurnConsumeMoney <= 0)
            {
                boolConsumeMoney = false;
                cantConsumeMoney = 0;
            }
        }

        // The money-need status, with the multiplier, is cleared after one tick.
        if (boolNeedMoney)
        {
            boolNeedMoney = false;
            cantNeedMoney = 0;
            multDamage = 0;
        }

        if (boolNegativeSpeed)
        {
            cantTurnNegativeSpeed--;
            if (cantTurnNegativeSpeed <= 0)
            {
                boolNegativeSpeed = false;
                cantNegativeSpeed = 0;
                cantTurnNegativeSpeed = 0;
            }
        }

        if (boolDownAttack)
        {
            cantTurnDownAttack--;
            if (cantTurnDownAttack <= 0)
            {
                boolDownAttack = false;
                cantDownAttack = 0;
                cantTurnDownAttack = 0;
            }
        }

        if (boolDownSpeed)
        {
            cantTurnDownSpeed--;
            if (cantTurnDownSpeed <= 0)
            {
                boolDownSpeed = false;
                cantDownSpeed = 0;
                cantTurnDownSpeed = 0;
            }
        }

        if (boolBlind)
        {
            cantTurnBlind--;
            if (cantTurnBlind <= 0){
                boolBlind = false;
                cantTurnBlind = 0;
            }
        }
    }

    /// <summary>
    /// A null newCard keeps the previous card, life and energy; the entity is still reactivated,
    /// marked alive, given priority 0 and the new code.
    /// </summary>
    public void Init(Card newCard,string code)
    {
        if (newCard != null)
        {
            card = newCard;
            life = newCard.life;
            energy = newCard.energy;            
        }
        
        active = true;
        dead = false;
        priority = 0;
        this.code = code;
    }

    /// <summary>
    /// Returns the code last passed to Init.
    /// </summary>
    public string getCode()
    {
        return code;
    }

    /// <summary>
    /// Priority is reset to 0 by Init and otherwise only changed by setPriority.
    /// </summary>
    public int getPriority()
    {
        return priority;
    }

    public void setPriority(int newPriority)
    {
        priority = newPriority;
    }

    //Si acaba de ser derrotado por el skill
    public bool idDead()
    {
        // Returns the same dead flag as isDead.
        return dead;
    }

    public void setDead(bool status)
    {          
        dead = status;        
    }

    /// <summary>
    /// Only stores the flag; the lethal paths and KO paths set it false on their own.
    /// </summary>
    public void setActive(bool status)
    {
        active = status;
    }

    public int getLife()
    {
        return life;
    }

    /// <summary>
    /// Sets life directly, without clamping to the card's maximum or checking for defeat.
    /// </summary>
    public void setLife(int life)
    {
        this.life = life;
    }

    public int getEnergy()
    {
        return energy;
    }

    /// <summary>
    /// Uses getCard, so while a changed form is set this is the form's life; 0 when no card is set.
    /// </summary>
    public int getMaxLife()
    {
        if (getCard() != null)
        {
            return getCard().life;            
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Like getMaxLife, reads the changed form when one is set and returns 0 with no card.
    /// </summary>
    public int getMaxEnergy()
    {
        if (getCard() != null)
        {
            return getCard().energy;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Swaps the base card and restores life to the new card's full life while keeping current
    /// energy; newCard must not be null since its life is read.
    /// </summary>
    public void Change(Card newCard)
    {
        card = newCard;
        life = newCard.life;
        active = true;
        dead = false;
    }

    /// <summary>
    /// Applies the cost and self effect of a skill this entity uses and returns the effect
    /// description, or an empty string when no status was applied. Charge and change-form statuses
    /// are set directly, while other self effects go through applyEffect.
    /// </summary>
    public string useSkill(CardSkill cardSkill,List<CardSkill> listCurrentAllSkills)
    {
        string result = "";
        // A charged entity pays no energy, so the follow-up to a charge is free.
        if (!boolChargeAttack)
        {
            energy -= cardSkill.energy;

            // Clamp to the current card's maximum matters for skills with a negative cost: energy
            // 8, maximum 10, cost -5 gives 13, clamped to 10.
            if (energy > getCard().energy)
            {
                energy = getCard().energy;
            }
        }        

        if (cardSkill.myEffect != null)
        {
            //Si necesita dinero para activar efecto 
            //y tiene dinero para poder activar efecto
            if (cardSkill.myEffect.boolNeedMoney && totalConsumeMoney > cardSkill.myEffect.cantNeedMoney)
            {
                // The threshold is strict: with cantNeedMoney 3, totalConsumeMoney must be at
                // least 4.
                multDamage = cardSkill.myEffect.multDamage;
                if (cardSkill.myEffect.boolKo)
                {
                    boolKo = true;
                    porcKo = cardSkill.myEffect.porcKo;
                }
            }

            // Form change uses the skill's changeForm card, which may be null; getCard then keeps
            // returning the base card.
            if (cardSkill.myEffect.boolChangeForm && !boolChangeForm)
            {
                boolChangeForm = cardSkill.myEffect.boolChangeForm;
                cantTurnChangeForm = cardSkill.myEffect.cantTurnChangeForm;
                cardChangeForm = cardSkill.changeForm;
            } 

            if (cardSkill.myEffect.boolChargeAttack && !boolChargeAttack)
            {
                boolChargeAttack = cardSkill.myEffect.boolChargeAttack;
                cantTurnChargeAttack = cardSkill.myEffect.cantTurnChargeAttack;                            
            }

            // Effects carrying a charge, form change or money need skip applyEffect entirely, so
            // their other statuses are not applied to this entity.
            if (!cardSkill.myEffect.boolChargeAttack && !cardSkill.myEffect.boolChangeForm && !cardSkill.myEffect.boolNeedMoney)
            {
                if (applyEffect(cardSkill.myEffect, cardSkill.damage))
                {
                    result = cardSkill.myEffect.description;
                    Debug.Log("MY  " + cardSkill.myEffect.description);
                }
                else
                {
                    result = "";
                    Debug.Log("MY NO EFFECT");
                }
            }



            // Random.Range with int bounds excludes the upper bound, so every listed skill can be
            // picked; an empty list would fail when indexed.
            if (cardSkill.myEffect.boolCopySkill && listCurrentAllSkills != null)
            {
                //Copia un skill aleatorio del rival
                CardSkill cardSkillEnemy = listCurrentAllSkills[UnityEngine.Random.Range(0, listCurrentAllSkills.Count)];
                copySkill = cardSkillEnemy;
            }
        }

        return result;
    }


    /// <summary>
    /// Resolves a skill used by cardEntity against this entity: result receives the damage or heal
    /// text and resultEffect the effect text. Counter, divert and shield each end resolution early,
    /// so no heal or effect is applied in those cases.
    /// </summary>
    public void applySkill(CardSkill cardSkill, CardEntity cardEntity,ref string result, ref string resultEffect, List<CardSkill> listCurrentAllSkills = null)
    {
        int damageReceive = 0;
        string resultEffectPrevious = "";        
        if (cardSkill.damage > 0)
        {                        
            int damage = cardSkill.damage;
            // Counter takes precedence over divert and shield because it is checked first.
            if (boolCounter)
            {
                result = "COUNTER";
                return;
            }

            if (boolDivert && cantAttacksDivert > 0)
            {
                result = "DIVERT";
                return;
            }

            // Each blocked hit uses one shield charge; with cantShield 2 the third damaging skill
            // gets through.
            if (boolShield && cantShield > 0)
            {
                result = "SHIELD";
                cantShield--;                
                return;
            }

            // Attacker multiplier comes first and is truncated to int before the KO check and the
            // other modifiers.
            if (cardEntity.multDamage > 0)
            {
                damage = (int)(damage * cardEntity.multDamage);
            }

            if (cardSkill.obEffect != null && cardSkill.obEffect.boolKo)
            {
                
                // Guaranteed KO: the target dies with no damage calculation, and the return skips
                // any heal and effect.
                if(cardSkill.obEffect.porcKo >= 100)
                {                    
                    life = 0;
                    active = false;
                    dead = true;
                    result = " KO ";
                    resultEffectPrevious = " KO ";
                    cardEntity.boolKo = false;
                    return;
                }
                else
                {
                    // Range(0, 100) yields 0 to 99, so porcKo 30 succeeds for 30 of the 100
                    // values.
                    int random = UnityEngine.Random.Range(0, 100);
                    Debug.Log("KO CANTIDAD " + cardSkill.obEffect.porcKo);
                    if (random < cardSkill.obEffect.porcKo)
                    {
                        life = 0;
                        active = false;
                        dead = true;
                        result = " KO ";
                        resultEffectPrevious = " KO ";
                        cardEntity.boolKo = false;
                        return;
                    }
                    else
                    {
                        resultEffectPrevious = " NO KO ";
                    }
                }
            }

        
            int downAttack = 0;
            if (cardEntity.boolDownAttack)
            {
                downAttack = cardEntity.cantDownAttack;
            }

            int upAttack = 0;
            if (cardEntity.boolUpAttack)
            {
                upAttack = cardEntity.cantUpAttack;
            }

            // Charge doubles the damage before the attribute multiplier, so the multiplier applies
            // to the doubled value.
            if (cardEntity.boolChargeAttack)
            {                
                damage = damage * 2; 
            }


            // Attribute multiplier compares the skill's attribute with this entity's current card
            // attribute; the cast truncates, so 15 times 1.5 gives 22.
            float porcAttribute = GameManager.sharedInstance.getPorcAttribute(cardSkill.attributeCode, getCard().cardAttribute.code);
            Debug.Log("Skill " + cardSkill.name + " " + damage + " * " + porcAttribute + " = " + (int)(damage * porcAttribute));
            damage = (int)(damage * porcAttribute);

            // Flat modifiers come after the multipliers: 20 charged to 40, times 1.5 gives 60,
            // minus downAttack 10 gives 50, plus upAttack 5 gives 55.
            if (downAttack > 0)
            {
                damage = damage - downAttack;
                if (damage < 0)
                {
                    damage = 0;
                }
            }

            if (upAttack > 0)
            {
                damage = damage + upAttack;
            }

            // Damage actually taken; it becomes the base of the damage-over-time applied below.
            damageReceive = damage;

            result = " - " + damage;
            if (life - damage <= 0)
            {
                life = 0;
                active = false;
                dead = true;
                result = " Derrotado ";
                // A lethal hit passes 0 on, so no damage-over-time amount is computed for a
                // defeated target.
                damageReceive = 0;
            }
            else
            {
                life -= damage;
            }
        }

        // Heal is capped at the current card's life and replaces the damage text in result when a
        // skill both hits and heals.
        if (cardSkill.heal > 0)
        {
            if (life + cardSkill.heal > getCard().life)
            {
                life = getCard().life;
            }
            else
            {
                life += cardSkill.heal;
            }
            result = " + " + cardSkill.heal;
        }

        // Cleared first so the caller never reads a stale effect text.
        resultEffect = "";
        if (cardSkill.obEffect != null)
        {            
            if (applyEffect(cardSkill.obEffect,damageReceive, cardSkill.changeForm))
            {
                // For KO effects the text is the roll outcome; it stays empty when the skill dealt
                // no damage, since the roll only happens on a damaging hit.
                if (cardSkill.obEffect.boolKo)
                {
                    cardEntity.boolKo = false;
                    resultEffect = resultEffectPrevious;

                }
                else
                {
                    resultEffect = cardSkill.obEffect.description;
                }                
            }
            else
            {
                // Reported when every status in the effect was already active or disabled.
                resultEffect = " NO EFFECT ";
            }
        }


        // Copy target is stored on this entity, the one receiving the skill, drawn the same way as
        // in useSkill.
        if (cardSkill.obEffect != null && cardSkill.obEffect.boolCopySkill && listCurrentAllSkills != null)
        {
            //Copia un skill aleatorio del rival
            int random = UnityEngine.Random.Range(0, listCurrentAllSkills.Count);            
            CardSkill cardSkillEnemy = listCurrentAllSkills[random];
            copySkill = cardSkillEnemy;
            
        }
    }

    /// <summary>
    /// Returns the signed change a skill would make: negative attribute-scaled damage or positive
    /// heal, with heal winning when both are present. Damage does not change life here, but the
    /// heal is applied to life.
    /// </summary>
    public int damageSkill(CardSkill cardSkill)
    {
        int damageReceive = 0;        
        if (cardSkill.damage > 0)
        {
            int damage = cardSkill.damage;
            float porcAttribute = GameManager.sharedInstance.getPorcAttribute(cardSkill.attributeCode, getCard().cardAttribute.code);
            Debug.Log("Skill " + cardSkill.name + " " + damage + " * " + porcAttribute + " = " + (int)(damage * porcAttribute));
            damage = (int)(damage * porcAttribute);
            // Only the attribute multiplier is applied; counter, shield, charge and attack
            // modifiers are not. Damage 10 with multiplier 2 returns -20.
            damageReceive = -damage;
        }

        if (cardSkill.heal > 0)
        {
            if (life + cardSkill.heal > getCard().life)
            {
                life = getCard().life;
            }
            else
            {
                life += cardSkill.heal;
            }
            damageReceive = cardSkill.heal;         
        }
        Debug.Log("Damage realizado :" + damageReceive);
        return damageReceive;
    }

    /// <summary>
    /// Applies raw damage with the same defeat rule as applySkill: reaching exactly 0 life counts
    /// as defeated.
    /// </summary>
    public void receiveDamage(int damage)
    {
        if (life - damage <= 0)
        {
            life = 0;
            active = false;
            dead = true;            
        }
        else
        {
            life -= damage;
        }        
    }

    /// <summary>
    /// Heal capped at the current card's life, so a changed form uses the form's maximum.
    /// </summary>
    public void heal(int heal)
    {
        if (life + heal > getCard().life)
        {
            life = getCard().life;
        }
        else
        {
            life += heal;
        }
    }    

    /// <summary>
    /// Energy recovery capped at the current card's maximum energy.
    /// </summary>
    public void recoverEnergy(int energy)
    {
        if (this.energy + energy > getCard().energy)
        {
            this.energy = getCard().energy;
        }
        else
        {
            this.energy = this.energy + energy;
        }
    }

    public bool isDead()
    {
        return dead;
    }

    /// <summary>
    /// Changed form, when set, takes precedence over the base card for every caller.
    /// </summary>
    public Card getCard()
    {        
        if (cardChangeForm != null)
        {
            return cardChangeForm;
        }
        return card;
    }

    /// <summary>
    /// Builds a new list on each call, so callers can change it without touching the cards' skill
    /// lists.
    /// </summary>
    public List<CardSkill> getCardSkills()
    {
        List<CardSkill> tempList = new List<CardSkill>();
        // Form's skills are used only when cardChangeForm passes both the null check and its
        // conversion to bool.
        if(cardChangeForm != null && cardChangeForm)
        {            
            tempList.AddRange(cardChangeForm.cardSkills);
        }
        else
        {
            tempList.AddRange(card.cardSkills);
        }        
        

        // Copied skill is appended last, after the card's own skills.
        if (copySkill != null)
        {            
            tempList.Add(copySkill);            
        }
        return tempList;
        
    }

    /// <summary>
    /// Logs the base card's name even while a changed form is active.
    /// </summary>
    public void print()
    {
        Debug.Log("------");
        Debug.Log("Card : " + card.name);
        Debug.Log("Life : " + life);
        Debug.Log("Energy : " + energy);
        Debug.Log("Active : " + active);
        Debug.Log("Dead : " + dead);
        Debug.Log("------");
    }

    /// <summary>
    /// Pre-, in- and post-interact flags are plain stored values; applyEffect sets the
    /// post-interact flag for damage-over-time and money consumption.
    /// </summary>
    public void setBoolPreInteract(bool boolPreInteract)
    {
        this.boolPreInteract = boolPreInteract;
    }

    public bool getBoolPreInteract()
    {
        return boolPreInteract;
    }

    public void setBoolInInteract(bool boolInInteract)
    {
        this.boolInInteract = boolInInteract;
    }

    public bool getBoolInInteract()
    {
        return boolInInteract;
    }

    public void setBoolPostInteract(bool boolPostInteract)
    {
        this.boolPostInteract = boolPostInteract;
    }

    public bool getBoolPostInteract()
    {
        return boolPostInteract;
    }

    public void setBoolAttackReact(bool boolAttackReact)
    {
        this.boolAttackReact = boolAttackReact;
    }

    public bool getBoolAttackReact()
    {
        return boolAttackReact;
    }

    public void setSpeed(int speed)
    {
        this.speed = speed;
    }

    public int getSpeed()
    {
        return speed;
    }

    public void setOrder(int order)
    {
        this.order = order;
    }

    public int getOrder()
    {
        return order;
    }
}
