using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TheMainMenuShowsVersionCodeAndYear()
    {
        Start("Menu");

        string screen = Play();

        Assert.Contains("lblVersion  \"Version 0.0.1\"", screen);
        Assert.Contains("lblCode  \"Codigo K 2023\"", screen);
        Assert.Contains("lblYear  \"2023 - \"", screen);
        Assert.Empty(Host.errors);
    }
}
