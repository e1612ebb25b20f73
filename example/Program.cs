// Runs the game on the engine stand-in: frames until the splash has opened the main menu, then
// prints what the main menu's top bar and the mission screen would show, and saves PlayerPrefs.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        var main = Boot.Start();
        while (SceneManager.GetActiveScene().name != "MainMenu") Host.Frame(0.1f);

        var levels = main.GetComponent<LevelsManager>();
        var weapon = main.GetComponent<WeaponsManager>().SelectedWeapon;
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine("Coins: " + main.GetComponent<CoinManager>().Coin);
        Console.WriteLine("Diamonds: " + main.GetComponent<DiamondManager>().Diamond);
        Console.WriteLine("Energy: " + main.GetComponent<EnergyManager>().Energy);
        Console.WriteLine("Language: " + LanguageManager.Instance.ActiveLanguage.Name);
        Console.WriteLine("City: " + levels.ActiveCity.Name + ", mission: " + levels.ActiveMission.Name);
        Console.WriteLine("Rifle: " + weapon.Name + ", damage " + weapon.Damage);
        PlayerPrefs.Save();
        return 0;
    }
}
