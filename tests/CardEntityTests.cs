using UnityEngine;
using Xunit;

// The rules of a card in battle, as CardEntity applies them.
public class CardEntityTests : GameTest
{
    readonly ListCards cards = Resources.Load("ScriptableObject/Card/lc_listGameCards") as ListCards;

    public CardEntityTests()
    {
        Start("Menu");
    }

    CardEntity Entity(string code)
    {
        var entity = new CardEntity();
        entity.Init(cards.getCardCode(code), code);
        return entity;
    }

    [Fact]
    public void DamageFollowsTheAttributesUntilDeath()
    {
        CardEntity bryls = Entity("001");
        CardSkill fireBlow = cards.getCardCode("001").cardSkills[0];
        CardEntity rock = Entity("102");
        CardEntity aqua = Entity("1003");
        string result = "", effect = "";

        rock.applySkill(fireBlow, bryls, ref result, ref effect);
        aqua.applySkill(fireBlow, bryls, ref result, ref effect);

        Assert.Equal(130 - 45, rock.getLife());
        Assert.Equal(" - 15", result);
        Assert.Equal(130 - 15, aqua.getLife());

        rock.applySkill(fireBlow, bryls, ref result, ref effect);
        rock.applySkill(fireBlow, bryls, ref result, ref effect);
        Assert.Equal(" Derrotado ", result);
        Assert.Equal(0, rock.getLife());
        Assert.True(rock.isDead());
    }

    [Fact]
    public void HealingStopsAtTheCardsLife()
    {
        CardEntity knight = Entity("002");
        CardSkill heal = cards.getCardCode("002").cardSkills[1];
        string result = "", effect = "";
        knight.receiveDamage(10);

        knight.applySkill(heal, knight, ref result, ref effect);

        Assert.Equal(110, knight.getLife());
        Assert.Equal(" + 25", result);
    }

    [Fact]
    public void SkillsSpendEnergyButNotWhileCharging()
    {
        CardEntity knight = Entity("002");
        CardSkill charge = cards.getCardCode("002").cardSkills[2];

        knight.useSkill(charge, null);
        Assert.Equal(40, knight.getEnergy());
        Assert.True(knight.boolChargeAttack);

        knight.useSkill(charge, null);
        Assert.Equal(40, knight.getEnergy());
        knight.recoverEnergy(30);
        Assert.Equal(50, knight.getEnergy());
    }

    [Fact]
    public void ALoweredAttackHitsLessForItsTurns()
    {
        CardEntity bryls = Entity("001");
        CardEntity mercenary = Entity("101");
        CardSkill intimidate = cards.getCardCode("101").cardSkills[2];
        CardSkill fireBlow = cards.getCardCode("001").cardSkills[0];
        string result = "", effect = "";

        bryls.applySkill(intimidate, mercenary, ref result, ref effect);
        Assert.Equal("Ataque reducido", effect);
        mercenary.applySkill(fireBlow, bryls, ref result, ref effect);
        Assert.Equal(" - " + (30 - 5), result);

        bryls.nextEffect();
        bryls.nextEffect();
        mercenary.applySkill(fireBlow, bryls, ref result, ref effect);
        Assert.Equal(" - 30", result);
    }

    [Fact]
    public void AWeathersStatusesLastTheirTurns()
    {
        CardEntity bryls = Entity("001");
        var storm = new CardEffect { boolChangeWeather = true, cantTurnChangeWeather = 3, boolNegateAttack = true, porcNegateAttack = 50,
            cantTurnNegateAttack = 2, boolConfuse = true, cantTurnConfuse = 2 };

        bryls.applyEffect(storm, 0);
        bryls.nextEffect();

        Assert.True(bryls.boolNegateAttack);
        Assert.Equal(50, bryls.porcNegateAttack);
        Assert.True(bryls.boolConfuse);
    }
}
