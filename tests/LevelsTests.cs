// The language switch and level progress through Boot and the real classes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts over through Launch.Game. A relaunch with keepPrefs stands for a new launch of
/// the game, which reads the saved PlayerPrefs back.
/// </summary>
public class LevelsTests
{
    /// <summary>
    /// A blank Text on its own object, used for hud fields whose text the language switch is
    /// expected to fill.
    /// </summary>
    static Text T() => new GameObject("Text").AddComponent<Text>();

    /// <summary>The settings popup as a prefab, opened the way MainMenuController.OpenSettingsPopup does.</summary>
    static GameObject OpenSettings()
    {
        // The test finds the Language and Resume children by those names after instantiation, so
        // the children must keep them.
        var root = new GameObject("SettingsPopup");
        var lang = new GameObject("Language");
        lang.AddComponent<Dropdown>();
        lang.AddComponent<LanguageDropdown>();
        lang.transform.SetParent(root.transform);
        var item = new GameObject("Resume");
        item.AddComponent<Text>();
        item.AddComponent<LanguageItem>().Id = "Resume";
        item.transform.SetParent(root.transform);
        var popup = Object.Instantiate(Host.Prefab(root));
        // One frame lets the copied components run their start-up, which the following asserts on
        // the dropdown's options and the item's text depend on.
        Host.Frame(0.1f);
        return popup;
    }

    /// <summary>Completes count missions from the active one as wins do, moving on within the three-mission groups.</summary>
    static void Complete(LevelsManager lm, int count)
    {
        // The first pass of every three completes the mission already active, and later passes
        // move on first. With count 3 from mission 0, this completes missions 0, 1 and 2. At i = 3
        // the loop does not move on, because kontrol after a group's last mission has already
        // selected the next city's first mission.
        for (int i = 0; i < count; i++)
        {
            if (i % 3 > 0) lm.NextMission();
            lm.ActiveMission.Completed = true;
            lm.kontrol();
            // Saving after each completion puts the progress in PlayerPrefs, which a relaunch with
            // keepPrefs reads back.
            lm.SaveGame();
        }
    }

    [Fact]
    public void PickingTurkishRewritesTextsAndLevelTextsKeepingProgressAndIsSaved()
    {
        Launch.Game();
        var lm = LevelsManager.Instance;
        lm.baslat();
        lm.UpdateSelectedMission();
        Complete(lm, 1);
        // The huds exist before the switch, so the switch has mission texts to rewrite on them.
        var info = new GameObject("Info").AddComponent<BeforeGameInfoHud>();
        info.SumText = T(); info.DescriptionText = T(); info.MainHeader = T();
        var fail = new GameObject("Fail").AddComponent<FailHud>();
        fail.FailMessage = T();
        var win = new GameObject("Win").AddComponent<SuccessHud>();
        win.SuccessMessage = T(); win.RewardText = T(); win.HeadShotRewardText = T(); win.TotalRewardText = T();
        var popup = OpenSettings();
        var dropdown = popup.transform.Find("Language").GetComponent<Dropdown>();
        var text = popup.transform.Find("Resume").GetComponent<Text>();
        Assert.Equal(new[] { "English", "Türkçe" }, dropdown.options.Select(o => o.text));
        Assert.Equal("Resume", text.text);
        Assert.Equal("Highway Watch", info.MainHeader.text);

        // Setting the value fires the dropdown's change event at once. Index 1 is Türkçe, as the
        // options assert above shows.
        dropdown.value = 1;

        Assert.Equal("Devam", text.text);
        var m = lm.ActiveMission;
        Assert.Equal("Otoyol Nöbeti", m.Name);
        // The mission is still completed after its texts change language, so the switch keeps
        // progress.
        Assert.True(m.Completed);
        Assert.Equal(m.Name, info.MainHeader.text);
        Assert.Equal(m.Description, info.DescriptionText.text);
        Assert.Equal(m.FailMessage, fail.FailMessage.text);
        Assert.Equal(m.SuccessMessage, win.SuccessMessage.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));

        // This is a second launch that keeps prefs. The dropdown comes back on Türkçe, and the
        // saved completion is read back.
        Launch.Game(keepPrefs: true);
        popup = OpenSettings();
        Assert.Equal(1, popup.transform.Find("Language").GetComponent<Dropdown>().value);
        Assert.Equal("Devam", popup.transform.Find("Resume").GetComponent<Text>().text);
        Assert.True(LevelsManager.Instance.Cities[0].MissionGroups[1].Missions[0].Completed);
    }

    [Fact]
    public void FinishingCityZerosLastGroupUnlocksCityOneAcrossALaunch()
    {
        Launch.Game();
        var lm = LevelsManager.Instance;
        // A fresh launch starts on city 0, group 0, mission 0. Calling baslat and then
        // UpdateSelectedMission moves to group 1.
        Assert.Equal((0, 0, 0), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));
        lm.baslat();
        lm.UpdateSelectedMission();
        Assert.Equal((0, 1, 0), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));
        // Three completions finish city 0's last group. This selects city 1 and stores 1 under
        // "basladimi".
        Complete(lm, 3);
        Assert.Equal((1, 0, 0), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));
        Assert.Equal(1, PlayerPrefs.GetInt("basladimi"));

        Launch.Game(keepPrefs: true);
        lm = LevelsManager.Instance;
        lm.baslat();
        lm.UpdateSelectedMission();
        Assert.Equal((1, 0, 0), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));
        Assert.True(lm.Cities[1].MissionGroups[0].basladimi);
        Assert.True(lm.Cities[0].MissionGroups[1].Missions[2].Completed);
    }

    [Fact]
    public void ReplayingAnEarlierCitysLastMissionKeepsTheFurthestCityUnlockedAcrossALaunch()
    {
        Launch.Game();
        var lm = LevelsManager.Instance;
        lm.baslat();
        lm.UpdateSelectedMission();
        Complete(lm, 6);
        // After six completions, city 0's active mission is the last one of group 1, so kontrol
        // runs on a mission that is already completed. The relaunch checks that city 2 stays
        // unlocked.
        lm.PreviousCity();
        lm.PreviousCity();
        Assert.Equal((0, 1, 2, 2), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id, PlayerPrefs.GetInt("basladimi")));
        lm.kontrol();

        Launch.Game(keepPrefs: true);
        LevelsManager.Instance.baslat();
        Assert.True(LevelsManager.Instance.Cities[2].MissionGroups[0].basladimi);
    }

    [Fact]
    public void WhenAllAreCompleteTheLastGroupAndMissionAreActive()
    {
        Launch.Game();
        var lm = LevelsManager.Instance;
        foreach (var g in lm.Cities.SelectMany(c => c.MissionGroups))
            g.Missions.ForEach(m => m.Completed = true);
        lm.UpdateSelectedMission();
        // When every mission is completed but no group is, the selection stays on city 0's last
        // mission. Once groups are completed too, it moves to city 4.
        Assert.Equal((0, 1, 2), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));

        lm.Cities.ForEach(c => c.MissionGroups.ForEach(g => g.Completed = true));
        lm.UpdateSelectedMission();
        Assert.Equal((4, 0, 2), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));
    }

    [Fact]
    public void ChangeMissionGroupIgnoresAnIdTheCityLacks()
    {
        Launch.Game();
        var lm = LevelsManager.Instance;
        lm.ChangeMissionGroup(1);
        Assert.Equal((0, 1, 0), (lm.ActiveCity.Id, lm.ActiveMissionGroup.Id, lm.ActiveMission.Id));
        lm.NextCity();
        var group = lm.ActiveMissionGroup;
        var mission = lm.ActiveMission;
        // City 1 has no group with id 1, so the same group and mission objects stay selected.
        lm.ChangeMissionGroup(1);
        Assert.Same(group, lm.ActiveMissionGroup);
        Assert.Same(mission, lm.ActiveMission);
    }
}
