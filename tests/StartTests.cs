/*
 * Checks that after Host.Seconds(2.5f) exactly two of the preload object's bars are enabled, and
 * after Host.Seconds(3) more the loaded level is MainMenu.
 */
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void PreloadLightsABarASecondThenLoadsTheMainMenu()
    {
        // Registering scenes comes before Host.Start and the Find lookup.
        Scenes.Register();
        Host.Start();
        preload p = Find<preload>();
        Host.Seconds(2.5f);
        Assert.Equal(2, System.Array.FindAll(p.bars, b => b.enabled).Length);
        Host.Seconds(3);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
