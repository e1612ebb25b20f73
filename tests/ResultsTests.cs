/*
 * Tests the end of a mission by loading the play scene and driving it with simulated frames and
 * controller calls. They then check coins, saved progress, the result panels, scene changes and
 * sound. Coins and Saved read shared state: the coin count on the object tagged MainScripts, and
 * the first mission of a group in the first city of the LevelSaveData JSON held in PlayerPrefs.
 * Win starts a game and scores two hits, and the success tests reuse it. A restart is given two
 * frames to reload the scene before Win runs again.
 */
using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ResultsTests
{
    static int Coins() => GameObject.FindWithTag("MainScripts").GetComponent<CoinManager>().Coin;

    /// <summary>
    /// Reads the first mission's flag in group index group; the tutorial saves into group 0 and the
    /// normal mission into group 1.
    /// </summary>
    static bool Saved(int group) =>
        JSON.Parse(PlayerPrefs.GetString("LevelSaveData"))["Cities"][0]["MissionGroups"][group]["Missions"][0].AsBool;

    // Starts play and hits two vehicles put ahead (the mission's two cars), then lets the bullet camera end.
    static void Win(PlayScene s)
    {
        s.Ctrl.StartGame();
        for (int i = 0; i < 2; i++)
        {
            s.Ahead();
            Host.Frame(0.1f, 4);
            s.Ctrl.AttemptShoot();
        }
        // Twenty-five 0.1 s frames give 2.5 s of game time after the second shot.
        Host.Frame(0.1f, 25);
    }

    [Fact]
    public void TimeOutFailsWithTheMissionsMessageAndTheReasonInTheLanguageStopsTimeAndShowsAnInterstitial()
    {
        var s = PlayScene.Load();
        LanguageManager.Instance.ChangeLanguage(1);
        s.Ctrl.StartGame();
        // 599 frames stop just short of the time limit, so the fail panel must still be hidden;
        // the next three frames cross it.
        Host.Frame(0.1f, 599);
        Assert.False(s.Ctrl.FailedPanel.activeSelf);
        // Launch.Log captures the log output of these frames, where the interstitial ad message is
        // expected.
        var log = Launch.Log(() => Host.Frame(0.1f, 3));
        var hud = s.Ctrl.FailedPanel.GetComponent<FailHud>();
        // Failing pauses the game by setting timeScale to 0.
        Assert.Equal((true, 0f), (s.Ctrl.FailedPanel.activeSelf, Time.timeScale));
        // Both texts come in language index 1, chosen above.
        Assert.Equal(("Görev başarısız. Konvoy kaçtı.", "Süre doldu"), (hud.FailMessage.text, hud.FailReasonText.text));
        Assert.Contains("Ads: interstitial shown", log);

        s.Ctrl.GoToMissionsScreen();
        Host.Frame(0.1f);
        // Leaving for the mission screen must restore timeScale to 1.
        Assert.Equal(("MissionScreen", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }

    [Fact]
    public void SuccessPaysCompletesSavesAndRatesOnceARestartPaysTheReplayRewardAndTheVideoPaysTheIncomeAgain()
    {
        var s = PlayScene.Load();
        var mission = LevelsManager.Instance.ActiveMission;
        Win(s);
        var hud = s.Ctrl.sccedhud;
        // The first win pays 200, so coins go from 1000 to 1200, and it marks the mission complete
        // and saves group 1.
        Assert.Equal((1200, true, true), (Coins(), mission.Completed, Saved(1)));
        Assert.Equal((true, "Mission complete. Well done, sniper.", "200"), (s.Ctrl.SucceedPanel.activeSelf, hud.SuccessMessage.text, hud.TotalRewardText.text));
        // The object tagged DamageAlertPopup appears after the first win; after the replay none is
        // found.
        Assert.Single(GameObject.FindGameObjectsWithTag("DamageAlertPopup"));

        s.Ctrl.RestartMissions();
        Host.Frame(0.1f, 2);
        Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
        Win(s);
        // A replay pays only 50, so coins go from 1200 to 1250.
        Assert.Equal((1250, "50", true), (Coins(), s.Ctrl.sccedhud.TotalRewardText.text, s.Ctrl.SucceedPanel.activeSelf));
        Assert.Empty(GameObject.FindGameObjectsWithTag("DamageAlertPopup"));

        var log = Launch.Log(() =>
        {
            // The ads variant of the missions button shows a rewarded video and pays the 50 again,
            // from 1250 to 1300.
            s.Ctrl.GoToMissionsScreenads();
            Host.Frame(0.1f, 2);
        });
        Assert.Contains("Ads: rewarded video shown", log);
        Assert.Equal((1300, "MissionScreen"), (Coins(), SceneManager.GetActiveScene().name));
    }

    [Fact]
    public void WeaponsAndMissionsButtonsLoadTheirScreensWithTheCitySoundStoppedAndTheThemePlaying()
    {
        // Each pair holds a button action and the scene it should load; every pass loads a fresh
        // play scene first.
        foreach (var (go, name) in new (Action<PlayScreenController>, string)[] { (c => c.GoToWeaponsScreen(), "WeaponScreen"), (c => c.GoToMissionsScreen(), "MissionScreen") })
        {
            go(PlayScene.Load().Ctrl);
            Host.Frame(0.1f);
            var sound = SoundManager.Instance;
            // One frame later the city sound must have stopped and the theme must be playing.
            Assert.Equal((name, false, true), (SceneManager.GetActiveScene().name, sound.City.isPlaying, sound.Theme.isPlaying));
        }
    }

    [Fact]
    public void FreeModeRuns120SecondsScoresTenAVehicleAndAtTimeOutSucceedsPayingTheScore()
    {
        var s = PlayScene.Load(0, "free");
        s.Ctrl.StartGame();
        for (int i = 0; i < 2; i++)
        {
            s.Ahead(i);
            Host.Frame(0.1f, 4);
            s.Ctrl.AttemptShoot();
        }
        // Each vehicle scores ten points, so two hits read 20.
        Assert.Equal("20", s.Bullet.scoretext.text);
        // Eight aiming frames plus these 1190 reach 119.8 s, just under 120, so there is no
        // success yet; eight more pass the limit and pay the score of 20, taking coins from 1000
        // to 1020.
        Host.Frame(0.1f, 1190);
        Assert.False(s.Ctrl.SucceedPanel.activeSelf);
        Host.Frame(0.1f, 8);
        Assert.Equal((1020, "20", true), (Coins(), s.Ctrl.sccedhud.TotalRewardText.text, s.Ctrl.SucceedPanel.activeSelf));
    }

    [Fact]
    public void RestartInFreeModePlaysFreeModeAgainInThePlayScene()
    {
        var s = PlayScene.Load(0, "free");
        // A restart must keep the "free" mode preference and reload the play scene.
        s.Ctrl.RestartMissions();
        Host.Frame(0.1f, 2);
        Assert.Equal(("PlayScene", "free"), (SceneManager.GetActiveScene().name, PlayerPrefs.GetString("mode")));
    }

    [Fact]
    public void TutorialBottlesBreakWithTheirSoundForTenPointsWithoutBulletsAndTheSixtySecondCountdownPaysThem()
    {
        var s = PlayScene.Load(name: "tutorial");
        // Bottles are gathered before play, because each one is destroyed when hit.
        var bottles = GameObject.FindGameObjectsWithTag("bottle");
        s.Ctrl.StartGame();
        foreach (var b in bottles)
        {
            // The clip is read before the shot, since the bottle is gone afterwards.
            var clip = b.GetComponent<bottle>().glasssound;
            Host.Frame(0.1f, 4);
            s.Ctrl.AttemptShoot();
            Host.Frame(0.06f);
            // Unity objects compare false once destroyed: the bottle still exists 0.06 s after the
            // shot and is gone after 0.12 s.
            Assert.True(b);
            Host.Frame(0.06f);
            Assert.False(b);
            // The break sound plays from an untagged object whose AudioSource holds the bottle's
            // glass clip.
            Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<AudioSource>() is { isPlaying: true } a && a.clip == clip);
        }
        // Two bottles at ten points each give 20, and BulletCount stays at 5.
        Assert.Equal(("20", true, 5), (s.Bullet.carscoretext.text, s.Bullet.carscoretext.enabled, s.Shooting.BulletCount));
        // 570 more frames keep play short of the countdown; 30 more end it, paying 20 and saving
        // group 0.
        Host.Frame(0.1f, 570);
        Assert.False(s.Ctrl.SucceedPanel.activeSelf);
        Host.Frame(0.1f, 30);
        Assert.Equal((1020, true, true), (Coins(), s.Ctrl.SucceedPanel.activeSelf, Saved(0)));
    }
}
