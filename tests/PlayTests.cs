/*
 * Drives the play scene built by PlayScene.Load through fixed Host.Frame steps. It checks the
 * briefing and counters, traffic timing, the clock and pausing, zoom, look limits, shooting and
 * the bullet camera, the automatic shot and reload, and free mode. Times in these tests are sums
 * of frame lengths, for example 30 frames of 0.1 s make 3 seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Covers road traffic only; the airplane is looked up by its own tag.
    /// </summary>
    static GameObject[] Traffic() => new[] { "car", "truck", "bus" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    [Fact]
    public void PlaySceneSetsUpTheLevelBriefingCountersAndTraffic()
    {
        var s = PlayScene.Load();
        var info = s.Ctrl.InfoPanel.GetComponent<BeforeGameInfoHud>();
        var b = s.Bullet;
        Assert.Equal(new Vector3(5, 10, -5), s.Player.transform.position);
        Assert.Equal(("Highway Watch", "Destroy 2 cars"), (info.MainHeader.text, info.SumText.text));
        Assert.StartsWith("Stop the convoy", info.DescriptionText.text);
        // Mission 0 asks for two cars, so only the car counter shows, at 0 of 2.
        Assert.Equal(("0", "/2", true), (b.carscoretext.text, b.cargerekenskortext.text, b.carimage.activeSelf));
        Assert.False(b.truckimage.activeSelf || b.busimage.activeSelf || b.airplaneimage.activeSelf || b.destroyimage.activeSelf);
        Assert.False(b.truckgerekenskortext.enabled || b.busscoretext.enabled || b.airplanegerekenskortext.enabled || b.destroyscoretext.enabled);

        s.Ctrl.StartGame();
        // 0.05 s plus 19 frames of 0.1 s is 1.95 s, with no traffic yet. The next frame, at 2.05
        // s, spawns one car at each start marker, plus the airplane.
        Host.Frame(0.05f);
        Host.Frame(0.1f, 19);
        Assert.Empty(Traffic());
        Host.Frame(0.1f);
        var cars = Traffic().OrderByDescending(c => c.transform.position.x).ToArray();
        var plane = Assert.Single(GameObject.FindGameObjectsWithTag("airplane"));
        var from = plane.transform.position;
        Assert.Equal(new[] { new Vector3(-50, 0, 200), new Vector3(-60, 0, -100) }, cars.Select(c => c.transform.position));
        // One second later, each car is 20 units along z toward its finish marker (200 to 220, and
        // -100 to -120), and the airplane has moved 20 units.
        Host.Frame(0.1f, 10);
        Assert.Equal(220, cars[0].transform.position.z, 3);
        Assert.Equal(-120, cars[1].transform.position.z, 3);
        Assert.Equal(20, Vector3.Distance(from, plane.transform.position), 3);
        // 3.1 s after spawning, the cars have covered the 60 units to their finish markers (3 s at
        // 20 units a second) and are gone. The airplane is still there.
        Host.Frame(0.1f, 21);
        Assert.DoesNotContain(cars, c => c);
        Assert.True(plane);
    }

    [Fact]
    public void PlayRunsTheClockLooksZoomsCountsHitsAndTheLastHitFliesTheBulletCamToSuccess()
    {
        var s = PlayScene.Load();
        var c = s.Ctrl;
        Assert.Contains("Ads: banner hidden", Launch.Log(c.StartGame));
        Assert.False(c.InfoPanel.activeSelf);
        Host.Frame(0.1f, 30);
        // After 3 s the clock reads 57, so it starts at 60.
        Assert.Equal((1f, "57"), (Time.timeScale, c.timetext.text));

        c.PauseMenu();
        // While paused the time scale is 0, so five more frames leave the clock at 57.
        Host.Frame(0.1f, 5);
        Assert.Equal((0f, "57", true), (Time.timeScale, c.timetext.text, c.InfoPanel.activeSelf));
        c.StartGame();

        c.zoomin();
        Host.Frame(0.1f);
        Assert.Equal((false, true), (s.Main.enabled, s.Zoom.enabled));
        Assert.Equal(45, s.Zoom.fieldOfView, 3);
        c.zoomout();
        Assert.Equal((true, false, 60f), (s.Main.enabled, s.Zoom.enabled, s.Zoom.fieldOfView));

        // Ten frames of 0.4 s hold the axis long enough to reach each look limit: 30 degrees
        // right, then 20 degrees left, which reads as 340.
        foreach (var (axis, angle) in new[] { (1, 30), (-1, 340) })
        {
            Host.Axes["Horizontal"] = axis;
            Host.Frame(0.4f, 10);
            Assert.Equal(angle, s.Player.transform.rotation.eulerAngles.y, 1);
        }
        Host.Axes.Clear();

        var car = s.Ahead();
        c.AttemptShoot();
        Assert.True(s.Weapon.GetComponent<WeaponStability>().sekme > 0);
        Host.Frame(0.1f, 4);
        Assert.False(car);
        Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
        Assert.Equal(("1", 4), (s.Bullet.carscoretext.text, s.Shooting.BulletCount));

        var last = s.Ahead();
        c.AttemptShoot();
        // The second car completes the two-car goal, so time stops, the bullet camera takes over
        // and the car is retagged.
        Assert.Equal((0f, true, false, "bombedcar"), (Time.timeScale, s.BulletCam.enabled, s.Main.enabled, last.tag));
        Host.Frame(0.1f, 25);
        Assert.False(last);
        Assert.Equal(("2", 1f, true), (s.Bullet.carscoretext.text, Time.timeScale, s.Main.enabled));
        Assert.True(c.SucceedPanel.activeSelf);
        Assert.True(LevelsManager.Instance.Cities[0].MissionGroups[1].Missions[0].Completed);

        // One grip upgrade raises stability from 20 to 25, which narrows the sway by that fraction.
        WeaponsManager.Instance.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Grip] = 1;
        c.RestartMissions();
        Host.Frame(0.1f, 2);
        // The sway amplitude of 0.5 is divided by 25 / 20 = 1.25, giving 0.4.
        Assert.Equal(Mathf.Sin(Time.time * 1.3f) * 0.5f / 1.25f, s.Weapon.GetComponent<WeaponStability>().StabilityPos.y, 4);
    }

    [Fact]
    public void TheCountdownShootsAfterTenSecondsAndEmptyingTheClipReloadsIt()
    {
        var s = PlayScene.Load();
        var c = s.Ctrl;
        var weapon = s.Weapon.transform;
        float z = weapon.localPosition.z;
        c.StartGame();
        var car = s.Ahead();
        // At 9.7 s after the start nothing has fired. By 10.1 s the countdown's shot has destroyed
        // the car.
        Host.Frame(0.1f, 97);
        Assert.True(car);
        Host.Frame(0.1f, 4);
        Assert.False(car);
        Assert.Equal(("1", 4), (s.Bullet.carscoretext.text, s.Shooting.BulletCount));

        // Four more shots, 0.4 s apart, spend the remaining four rounds.
        for (int i = 0; i < 4; i++)
        {
            Host.Frame(0.1f, 4);
            c.AttemptShoot();
        }
        Host.Frame(0.1f);
        Assert.Equal((0, true), (s.Shooting.BulletCount, c.IsReloading));
        Host.Frame(0.1f, 14);
        Assert.Equal((2, true), (s.Shooting.BulletCount, c.IsReloading));
        // Part way through the reload, two rounds are back and the weapon is drawn 0.42 units back
        // along z. Two seconds later the clip is full at five and the weapon has returned.
        Assert.Equal(z - 0.42f, weapon.localPosition.z, 2);
        Host.Frame(0.1f, 20);
        Assert.Equal((5, false), (s.Shooting.BulletCount, c.IsReloading));
        Assert.Equal(z, weapon.localPosition.z, 2);
    }

    [Fact]
    public void CountersShowOnlyTheMissionsVehicleTypesAndFreeModeBriefsFreePlay()
    {
        var b = PlayScene.Load(2).Bullet;
        // Mission 2 shows /1 for bus and airplane and /3 on the destroy counter, while the car and
        // truck counters stay hidden.
        Assert.Equal(new[] { "/1", "/1", "/3" }, new[] { b.busgerekenskortext, b.airplanegerekenskortext, b.destroygerekenskortext }.Select(t => t.text));
        Assert.False(b.carimage.activeSelf || b.truckimage.activeSelf || b.carscoretext.enabled || b.truckgerekenskortext.enabled);

        var s = PlayScene.Load(0, "free");
        var info = s.Ctrl.InfoPanel.GetComponent<BeforeGameInfoHud>();
        b = s.Bullet;
        // Free mode replaces the briefing, shows a single score counter and starts the clock at
        // 120.
        Assert.Equal(("Free Mode", "Destroy the Vehicles", "Destroy and Earn Gold"), (info.MainHeader.text, info.DescriptionText.text, info.SumText.text));
        Assert.Equal((true, true, "120"), (b.scoreimage.activeSelf, b.scoretext.enabled, s.Ctrl.timetext.text));
        Assert.False(b.carimage.activeSelf || b.busimage.activeSelf || b.airplanescoretext.enabled || b.destroygerekenskortext.enabled);
    }
}
