// The start, in place of the splash scene: creates the MainScripts object with its managers, as the
// scene holds it, and the object that runs the splash.
using UnityEngine;

public static class Boot
{
    /// <summary>Builds the splash scene's objects; the engine awakes them on the next frame.</summary>
    public static GameObject Start()
    {
        var main = new GameObject("MainScripts") { tag = "MainScripts" };
        main.AddComponent<MainScriptsController>();
        main.AddComponent<LevelsManager>();
        main.AddComponent<LanguageManager>();
        main.AddComponent<WeaponsManager>();
        main.AddComponent<CoinManager>();
        main.AddComponent<DiamondManager>();
        main.AddComponent<EnergyManager>();
        var sound = main.AddComponent<SoundManager>();
        sound.Theme = main.AddComponent<AudioSource>();
        sound.City = main.AddComponent<AudioSource>();
        sound.Shoot = main.AddComponent<AudioSource>();
        main.AddComponent<AdmobManager>().VideoAdAlertPopup = Host.Prefab(new GameObject("VideoAdAlertPopup"));
        main.AddComponent<IAPManager>();
        main.AddComponent<ScreenManager>();
        main.AddComponent<SettingsManager>();
        new GameObject("Splash").AddComponent<SplashController>();
        return main;
    }
}
