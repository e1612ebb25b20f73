// The mission screen and the mission start, on the screen built as the MissionScreen scene holds it.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Open redirects the console into log, and Dispose puts the saved writer back after each test.
/// </summary>
public class MissionTests : IDisposable
{
    readonly TextWriter stdout = Console.Out;
    readonly StringWriter log = new StringWriter();
    MissionScreenController ms;
    MapController map;

    public void Dispose() => Console.SetOut(stdout);

    void Build(Scene s, LoadSceneMode mode)
    {
        // Build stays subscribed to sceneLoaded, so it also fires for later loads such as
        // WeaponScreen and must skip them.
        if (s.name != "MissionScreen") return;
        var canvas = new GameObject("Canvas") { tag = "MainCanvas" };
        var c = canvas.AddComponent<Canvas>();
        // A canvas 1920 pixels wide at scale factor 2 is 960 units wide. The test expects the Soon
        // text to be sized to that width and moved to x 480, half of it, keeping its y of 30.
        c.pixelRect = new Rect(0, 0, 1920, 1080);
        c.scaleFactor = 2;
        ms = new GameObject("MissionScreen").AddComponent<MissionScreenController>();
        ms.transform.SetParent(canvas.transform);
        // Every public instance field declared on the controller gets a child named after it,
        // except the popups. GameObject fields get the child itself, and other fields get a
        // component of their own type, added through a generic AddComponent built by reflection.
        foreach (var f in typeof(MissionScreenController).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
        {
            if (f.Name.EndsWith("Popup")) continue;
            var go = new GameObject(f.Name);
            go.transform.SetParent(ms.transform);
            if (f.FieldType == typeof(GameObject)) f.SetValue(ms, go);
            else f.SetValue(ms, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
        }
        ms.EnergyBuyPopup = Host.Prefab(new GameObject("EnergyBuyPopup"));
        // The alert keeps its tag in the prefab, so the test can find the opened copy with
        // FindWithTag.
        var alert = new GameObject("DamageAlertPopup") { tag = "DamageAlertPopup" };
        alert.AddComponent<DamageAlertPopupScript>();
        ms.DamageAlertPopup = Host.Prefab(alert);
        map = new GameObject("Map").AddComponent<MapController>();
        map.transform.SetParent(canvas.transform);
        map.Soon = new GameObject("Soon", typeof(RectTransform)).AddComponent<Text>();
        map.Soon.transform.SetParent(map.transform);
        map.Soon.rectTransform.localPosition = new Vector3(0, 30, 0);
        // There is one map per city, under "Maps/" plus the city name. Switching cities is
        // expected to put a clone of that map under MapLayer.
        foreach (var city in LevelsManager.Instance.Cities) Host.Resource("Maps/" + city.Name, new GameObject(city.Name));
    }

    /// <summary>Launches with the saved city progress (none below 1), opens the mission screen and runs its first frame.</summary>
    void Open(int savedCity = 0)
    {
        Host.Reset();
        // Reset clears prefs first, and Launch.Game(true) keeps this value, so the launch starts
        // with that city progress.
        if (savedCity > 0) PlayerPrefs.SetInt("basladimi", savedCity);
        Launch.Game(true);
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("MissionScreen");
        Host.Frame(0.1f);
        // The log is attached only after the loading frame, so it holds what the screen prints
        // from its first frame on.
        Console.SetOut(log);
        Host.Frame(0.1f);
    }

    void Shows(string city, string mission, string number, string coins, bool completed, bool start)
    {
        Host.Frame(0.1f);
        Assert.Equal(city, ms.CitySelect.text);
        Assert.Equal(mission, ms.LevelHeader.text);
        Assert.Equal(number, ms.LevelNumberText.text);
        Assert.Equal(coins, ms.RewardCoinText.text);
        Assert.Equal(completed, ms.CompletedText.gameObject.activeSelf);
        Assert.Equal(start, ms.StartBtn.interactable);
    }

    void Arrows(bool cityBack, bool cityNext, bool back, bool next, bool damage)
    {
        Assert.Equal(new[] { cityBack, cityNext, back, next, damage }, new[] { ms.CityBack.interactable, ms.CityNext.interactable,
            ms.LevelBack.interactable, ms.LevelNext.interactable, ms.DamageRecommendedBtn.gameObject.activeSelf });
    }

    [Fact]
    public void MissionScreenShowsAndBrowsesMissionsCitiesAndGroups()
    {
        Open();
        Assert.Contains("Ads: banner shown", log.ToString());
        Assert.Equal(new Vector2(960, 100), map.Soon.rectTransform.sizeDelta);
        Assert.Equal(new Vector3(480, 30, 0), map.Soon.rectTransform.localPosition);
        // This is the first mission of New York's group 1, with a reward of 200, and it can be
        // started. Later missions stay locked until the one before them is completed.
        Shows("New York", "Highway Watch", "1/3", "200", false, true);
        Assert.StartsWith("Stop the convoy crossing New York", ms.MissionDescription.text);
        Arrows(false, true, false, true, false);

        ms.NextMission();
        Shows("New York", "Rush Hour", "2/3", "250", false, false);
        Arrows(false, true, true, true, false);
        ms.NextMission();
        Shows("New York", "Last Stand", "3/3", "300", false, false);
        Arrows(false, true, true, false, true);
        ms.DamageRecommendedBtnClicked();
        Assert.NotNull(GameObject.FindWithTag("DamageAlertPopup").GetComponent<DamageAlertPopupScript>());

        ms.NextCity();
        Shows("London", "Highway Watch", "1/3", "300", false, false);
        Arrows(true, true, false, true, true);
        Host.Frame(0.5f, 10);
        Assert.NotNull(ms.MapLayer.transform.Find("London(Clone)"));
        Assert.Null(ms.MapLayer.transform.Find("New York(Clone)"));

        // Mission 0 is completed directly on the data. Coming back to New York then selects the
        // next open mission, and mission 0 shows as completed with the smaller reward of 50.
        LevelsManager.Instance.Cities[0].MissionGroups[1].Missions[0].Completed = true;
        ms.PreviousCity();
        Shows("New York", "Rush Hour", "2/3", "250", false, true);
        ms.PreviousMission();
        Shows("New York", "Highway Watch", "1/3", "50", true, true);

        // Group 0 holds one tutorial mission with no reward, so both mission arrows are off.
        map.ChangeMissionGroup(0);
        Shows("New York", "Tutorial", "1/1", "0", false, true);
        Arrows(false, true, false, false, false);
        ms.ChangeMissionGroup(1);
        map.TutorialGame(0);
        Shows("New York", "Tutorial", "1/1", "0", false, true);

        ms.BackClicked();
        Host.Frame(0.1f);
        Assert.Equal("WeaponScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartLoadsTheCitysSceneAndShowsAnInterstitial()
    {
        var scenes = new[] { "tutorial", "PlayScene", "PlayScene2", "PlayScene3", "PlayScene4", "PlayScene5" };
        for (int i = 0; i < scenes.Length; i++)
        {
            // i - 1 gives -1 and 0 for the tutorial and PlayScene, and neither saves anything. It
            // then gives 1 to 4 for PlayScene2 to PlayScene5.
            Open(i - 1);
            if (i == 0) map.TutorialGame(0);
            Host.Frame(1f, 13);
            Assert.True(ms.StartBtn.interactable);
            ms.StartGame();
            Host.Frame(0.1f);
            Assert.Equal(scenes[i], SceneManager.GetActiveScene().name);
            Assert.Contains("Ads: interstitial shown", log.ToString());
            log.GetStringBuilder().Clear();
        }
    }
}
