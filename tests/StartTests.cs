/*
 * Launches the game in Splash, then checks that after 31 frames of 0.1 s the MainMenu is active.
 * The main object must survive the load, with two languages, five cities and five weapons loaded
 * and Dragunov SVD selected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLoadsTheDataAndOpensTheMainMenuAfterThreeSeconds()
    {
        var main = Launch.Game();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Host.Frame(0.1f, 31);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(main);
        Assert.Equal(2, LanguageManager.Instance.Languages.Count);
        Assert.Equal(5, main.GetComponent<LevelsManager>().Cities.Count);
        Assert.Equal(5, main.GetComponent<WeaponsManager>().AllWeapons.Count);
        Assert.Equal("Dragunov SVD", main.GetComponent<WeaponsManager>().SelectedWeapon.Name);
    }
}
