/*
 * Plays the MiniJuego3 scene from its tutorial, through its levels and lives, to its result panel,
 * and checks that each result's bonus is added to the saved money. A second test uses the Mechanic
 * scene to check that a shooting target turns toward a mouse click and moves toward it. Two
 * helpers read a label's text straight from the scene object and parse the bonus from it.
 */
using UnityEngine;
using Xunit;

public class MinigameTests : GameTest
{
    /// <summary>
    /// This is the path prefix of the first level clone; the later levels are nivel2 to nivel4
    /// under the same rail.
    /// </summary>
    const string Level = "rielNiveles/nivel1(Clone)/";

    [Fact]
    public void MinigameThreeRunsFromTutorialToItsReward()
    {
        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_1_MONEY, "100");
        Start("MiniJuego3");
        Assert.Contains("canvas/pnlTutorial/btnIniciar", Play("hold D 0.5"));
        Assert.Contains("personaje  @(0.00, 0.00, 0.00)", Play());

        string screen = Play("press canvas/pnlTutorial/btnIniciar", "hold D 1", "hold W 0.5");
        Assert.DoesNotContain("pnlTutorial", screen);
        // After 1 s of D and 0.5 s of W, both the position and the velocity (0, 12.50) must match
        // exactly.
        Assert.Contains("personaje  @(10.80, 10.27, 0.00) rot 0 v(0.00, 12.50)", screen);
        Assert.Contains("canvas/lblTiempo  \"1\"", screen);
        Assert.Contains("canvas/lblNivel  \"1\"", screen);
        Assert.Contains(Level + "enemigo1", screen);

        // Leaving the first level's end trigger must raise the level label to 2 and spawn level
        // 2's enemies.
        screen = Play("exit " + Level + "bordeFinal personaje");
        Assert.Contains("canvas/lblNivel  \"2\"", screen);
        Assert.Contains("rielNiveles/nivel2(Clone)/enemigo1", screen);

        // Each collision removes the highest remaining life label, so the first hit removes
        // lblVida3.
        Assert.DoesNotContain("canvas/lblVida3", Play("collide personaje " + Level + "enemigo1"));
        // The 1 s waits keep the hits apart; after the third hit no lives remain and the result
        // panel reports 0 lives.
        Play("wait 1", "collide personaje " + Level + "enemigo2", "wait 1", "collide personaje " + Level + "enemigo3");
        screen = Play();
        Assert.DoesNotContain("canvas/lblVida1", screen);
        Assert.Contains("Vidas : 0 x 500 = 0 pts", Shown2("canvas/pnlResultado/lblResultados"));
        int bonus = Bonus();
        // The parsed bonus must be 3 or 4 and must be added to the 100 seeded money exactly once.
        Assert.InRange(bonus, 3, 4);
        Assert.Equal(100 + bonus, Utils.loadDataFile_1_money());

        screen = Play("press canvas/pnlResultado/btnReiniciar");
        Assert.Contains("canvas/lblVida3", screen);
        Assert.DoesNotContain("pnlResultado", screen);
        // All four levels are cleared, the last through bordeFinalFinal, with three lives left,
        // giving 3 x 500 = 1500.
        Play("wait 1", "exit " + Level + "bordeFinal personaje", "wait 1", "exit rielNiveles/nivel2(Clone)/bordeFinal personaje",
            "wait 1", "exit rielNiveles/nivel3(Clone)/bordeFinal personaje", "exit rielNiveles/nivel4(Clone)/bordeFinalFinal personaje");
        Assert.Contains("Vidas : 3 x 500 = 1500 pts", Shown2("canvas/pnlResultado/lblResultados"));
        Assert.Equal(100 + bonus + Bonus(), Utils.loadDataFile_1_money());
        Assert.StartsWith("-- Map --", Play("press canvas/pnlResultado/btnRegresar"));
    }

    [Fact]
    public void TheShootingMechanicsTargetsAimAndShootAtTheMouse()
    {
        Start("Mechanic");
        string target = "cnvMechanic/mechanic_001_shoot(Clone)";
        // The "#4" suffix marks the fourth sibling with this name in the dump.
        Assert.Contains(target + "#4  @", Play());
        Vector3 start = Host.Find(target).transform.position;

        // A click on empty space ("-") must not rotate the target; only a click on the target
        // itself aims it.
        Play("click - 960 540", "wait 0.1");
        Assert.Equal(0f, Host.Find(target).transform.eulerAngles.z);
        Play("click " + target + " 960 540", "wait 0.1");
        Vector3 up = Host.Find(target).transform.up;
        // The dot product of the target's up vector with the vector to (960, 540) must be within
        // 1% of the distance, so up points at the click; from (960, 140), distance 400 requires up
        // (0, 1).
        Assert.InRange(up.x * (960 - start.x) + up.y * (540 - start.y), 0.99f * Distance(start), 1.01f * Distance(start));

        Play("click - 960 540", "wait 1");
        // After 1 s the target must be 200 units closer, clamped at zero, to one decimal place.
        Assert.Equal(System.Math.Max(Distance(start) - 200, 0), Distance(Host.Find(target).transform.position), 1);
        Assert.DoesNotContain(target + "#4", Play("wait 6"));
    }

    /// <summary>
    /// This is the distance in the x/y plane from a point to (960, 540); z is ignored.
    /// </summary>
    static float Distance(Vector3 from)
    {
        return (float)System.Math.Sqrt((960 - from.x) * (960 - from.x) + (540 - from.y) * (540 - from.y));
    }

    static int Bonus()
    {
        string results = Shown2("canvas/pnlResultado/lblResultados");
        // The number runs from just past "Total bonus: " (13 characters) to the next space, so
        // "Total bonus: 4 pts" gives 4.
        return int.Parse(results.Substring(results.IndexOf("Total bonus: ") + 13).Split(' ')[0]);
    }

    static string Shown2(string path)
    {
        // Reads the TextMeshProUGUI text of the scene object directly, giving its full text rather
        // than a dump entry.
        return Host.Find(path).GetComponent<TMPro.TextMeshProUGUI>().text;
    }
}
