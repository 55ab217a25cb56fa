/*
 * Level tests on fresh scenes built by Level.Start. They cover resource loading, the Director's
 * music, barrels and light blinking, wave spawning and timing, Boomer walking, attacks and deaths,
 * damage to armor and HP, the slow-motion kill, the Tesla, grenades and aim dragging. Event
 * payloads are collected with Level.Listen, time is advanced with Host.Frame, and sounds are read
 * from the captured console output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests
{
    static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }

    /// <summary>
    /// Listen must be registered before Start, since ResourceLoaded fires during the scene build.
    /// It must fire exactly once.
    /// </summary>
    [Fact]
    public void StartLoadsResourcesGivesSoundsToThePlayerAndFiresResourceLoaded()
    {
        List<object> loaded = Level.Listen(Constants.ZCEvent.ResourceLoaded);
        string output = Game.Output(() => Level.Start());
        Assert.Single(loaded);
        Assert.Contains("[sound] Sounds/Misc/ZCHorrorTheme (loop)", output);
        Assert.Equal("Boomer", ResourceLoader.Ins.GetMiscResource(Constants.ZCResName.Boomer.ToString()).name);
    }

    /// <summary>
    /// Subway may show zero or one barrel and plays its own theme, which mission success stops. The
    /// loop then rebuilds City and Hospital. Over 45 frames (1.5 s), the street light and the other
    /// light must both be off in at least one frame only in the City. Both must be on again at the
    /// end.
    /// </summary>
    [Fact]
    public void DirectorShowsOneBarrelAtMostPlaysTheScenesMusicAndHorrorSoundBlinksTheCityLightAndStopsOnMissionSuccess()
    {
        string output = Game.Output(() => Level.Start(scene: "Subway"));
        Assert.InRange(Director.Ins.barrelsContainer.Cast<Transform>().Count(b => b.gameObject.activeSelf), 0, 1);
        Assert.Contains("[sound] Sounds/Misc/ZCHorrorTheme2 (loop)", output);
        output = Game.Output(() => EventManager.fire(Constants.ZCEvent.OnMissionSuccess.ToString(), null));
        Assert.Contains("[sound] stop Sounds/Misc/ZCHorrorTheme2", output);

        foreach (string scene in new[] { "City", "Hospital" })
        {
            Assert.Contains("[sound] Sounds/Misc/walkandgrunt", Game.Output(() => Level.Start(scene: scene)));
            bool blinked = false;
            for (int i = 0; i < 45; i++)
            {
                Host.Frame(1f / 30);
                blinked |= !Director.Ins.streetLightBub.activeSelf && !Director.Ins.lightBob.activeSelf;
            }
            Assert.Equal(scene == "City", blinked);
            Assert.True(Director.Ins.streetLightBub.activeSelf && Director.Ins.lightBob.activeSelf);
        }
    }

    /// <summary>
    /// Runs up to 60 s of frames until mission success. HashSet.Add returns true only the first
    /// time, so each Boomer's spawn position and time are recorded once. Once 4.5 s pass with no
    /// new spawn, every Boomer is blown up. For example, if the second spawn is at 5 s, the kill
    /// comes at 9.5 s. The third spawn must then come within the wave delay of that, up to 0.1 s
    /// later, which shows the delay runs from the wave's end.
    /// </summary>
    [Fact]
    public void WavesSpawnAtTheSpawnPointsInTurnAndTheLastDeathEndsTheMission()
    {
        Level.Start();
        List<object> endWave = Level.Listen(Constants.ZCEvent.EndWave);
        List<object> success = Level.Listen(Constants.ZCEvent.OnMissionSuccess);
        List<Vector3> spawnPoints = GameObject.FindGameObjectsWithTag("spawnPoint").Select(p => p.transform.position).ToList();
        List<Vector3> spawns = new List<Vector3>();
        List<float> times = new List<float>();
        HashSet<Boomer> seen = new HashSet<Boomer>();
        float start = Time.time;
        while (success.Count == 0 && Time.time - start < 60)
        {
            Host.Frame(1f / 30);
            foreach (Boomer boomer in Object.FindObjectsOfType<Boomer>().Where(seen.Add))
            {
                spawns.Add(boomer.transform.position);
                times.Add(Time.time - start);
            }
            // each dies when the spawner has nothing more to send in between
            if (times.Count > 0 && Time.time - start - times.Last() >= 4.5f)
                foreach (Boomer boomer in Object.FindObjectsOfType<Boomer>()) boomer.ApplyExplosion(boomer.transform.position, 25f);
        }
        // Five Boomers in total, each at a tagged spawn point, with no two in a row at the same
        // point. The first comes 2 to 4.1 s after the start. The checks also require one EndWave
        // and one success event.
        Assert.Equal(5, spawns.Count);
        Assert.All(spawns, s => Assert.Contains(s, spawnPoints));
        for (int i = 1; i < spawns.Count; i++) Assert.NotEqual(spawns[i - 1], spawns[i]);
        Assert.InRange(times[0], 2f, 4.1f);
        Assert.InRange(times[2] - times[1] - 4.5f, Configurator.Ins.GetWaveDelay(), Configurator.Ins.GetWaveDelay() + 0.1f);
        Assert.Single(endWave);
        Assert.Single(success);
    }

    /// <summary>
    /// Each Boomer is killed the moment it exists. The gap between the second and third must still
    /// be at least the wave delay, and later gaps at least 1 s.
    /// </summary>
    [Fact]
    public void AWaveKilledAsItSpawnsStillWaitsTheWaveDelayBeforeTheNext()
    {
        Level.Start();
        List<float> times = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            Level.WaitForBoomer(false).ApplyExplosion(Vector3.zero, 25f);
            times.Add(Time.time);
        }
        Assert.True(times[2] - times[1] >= Configurator.Ins.GetWaveDelay());
        Assert.True(times[3] - times[2] >= 1f && times[4] - times[3] >= 1f);
    }

    /// <summary>
    /// The Boomer must stop 2.9 to 3.1 units from walkerDestination and face -z. It must start its
    /// Attack animation within 60 frames. The explosion event is sent by hand and must hit the
    /// player for 30. The armor drops to 0 while HP stays 100, so the armor took the whole hit.
    /// </summary>
    [Fact]
    public void BoomerWalksToTheDestinationFacesThePlayerAttacksAndItsExplosionHitsTheArmorFirst()
    {
        Level.Start();
        List<object> hits = Level.Listen(Constants.ZCEvent.PlayerGetHit);
        Boomer boomer = Level.WaitForBoomer();
        Level.Wait(0.5f);
        Assert.InRange(Vector3.Distance(boomer.transform.position, GameObject.Find("walkerDestination").transform.position), 2.9f, 3.1f);
        Assert.True(boomer.transform.forward.z < -0.99f);
        int attack = Animator.StringToHash("Attack");
        for (int i = 0; i < 60 && !boomer.IsAnimating(attack); i++) Host.Frame(1f / 30);
        Assert.True(boomer.IsAnimating(attack));

        boomer.gameObject.SendMessage("OnAnimExploseEnd");
        Assert.Equal(30f, ((PlayerGetHitInfo)hits.Single()).dmg);
        Assert.Equal(0, PlayerSave.Ins.armorRemainHP);
        Assert.Equal(100, Object.FindObjectsOfType<Player>()[0].GetCurHP());
    }

    /// <summary>
    /// A center-screen shot must hit the vulnerableSpot collider. It leaves 150 - 2*25 = 100 HP, so
    /// two more shots kill the Boomer. Its death must hurt the nearby player for 10 and hide its
    /// upper body.
    /// </summary>
    [Fact]
    public void HeadShotsCostHpByTheMultiplierAndTheDeathHurtsThePlayerNearby()
    {
        Level.Start();
        List<object> gunHits = Level.Listen(Constants.ZCEvent.GunHit);
        List<object> playerHits = Level.Listen(Constants.ZCEvent.PlayerGetHit);
        List<object> deaths = Level.Listen(Constants.ZCEvent.ZombieDie);
        Boomer boomer = Level.WaitForBoomer();
        Level.Shoot();
        Assert.Equal("vulnerableSpot", ((HitInfo)gunHits.Single()).rayCastInfo.collider.name);
        Assert.Equal(150 - 2 * 25, boomer.GetCurrentHP());
        Level.Shoot();
        Level.Shoot();
        Assert.Equal(0, boomer.GetCurrentHP());
        Assert.Single(deaths);
        Assert.Equal(10f, ((PlayerGetHitInfo)playerHits.Single()).dmg);
        Assert.False(boomer.upper.gameObject.activeSelf);
    }

    /// <summary>
    /// Four Boomers are blown up anywhere, and the fifth is shot at the destination. Two Shoot
    /// calls leave it 50 HP. The last shot is pressed inline, without Shoot's 1 s wait, so
    /// timeScale is still 0.2 when it is read. It must be back to 1 after 2.5 s of frames.
    /// </summary>
    [Fact]
    public void TheMissionsLastZombieDiesInSlowMotion()
    {
        Level.Start();
        List<object> success = Level.Listen(Constants.ZCEvent.OnMissionSuccess);
        for (int killed = 0; killed < 4; killed++) Level.WaitForBoomer(false).ApplyExplosion(Vector3.zero, 25f);
        Boomer last = Level.WaitForBoomer();
        Level.Shoot();
        Level.Shoot();
        string output = Game.Output(() => {
            IngameHUD.Ins.OnHoldDownFire();
            Host.Frame(1f / 30);
            IngameHUD.Ins.OnReleaseFire();
        });
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Contains("[sound] Sounds/Misc/SlowMo_1", output);
        Assert.Single(success);
        Level.Wait(2.5f);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// F is held through Host.Key. After 1 s the beam must be on, and the HP lost across all
    /// Boomers (each from 150) must total 45 to 55. By 5.1 s the beam must be off and at least one
    /// Boomer dead. F is released at the end.
    /// </summary>
    [Fact]
    public void HoldingFBurnsTeslaEnergyAndTheZombieInTheCrosshairLosesHpEachSecondToItsDeath()
    {
        Level.Start();
        List<object> deaths = Level.Listen(Constants.ZCEvent.ZombieDie);
        GameObject teslaLine = GameObject.Find("PlayerContainer/Player/GunTesla").GetComponent<GunTesla>().teslaLine.gameObject;
        Level.WaitForBoomer();
        Host.Key(KeyCode.F, true);
        Level.Wait(1f);
        Assert.True(teslaLine.activeSelf);
        Assert.InRange(Object.FindObjectsOfType<Boomer>().Sum(b => 150 - b.GetCurrentHP()), 45, 55);
        Level.Wait(4.1f);
        Assert.False(teslaLine.activeSelf);
        Assert.NotEmpty(deaths);
        Host.Key(KeyCode.F, false);
    }

    /// <summary>
    /// The gun model and the right-hand input must hide at once on the throw. Within 1.6 s the
    /// explosion sound must play, the Boomer must die, and both must show again.
    /// </summary>
    [Fact]
    public void GrenadeThrowHidesTheGunModelAndRightHandInputUntilItExplodes()
    {
        Player player = Level.Start();
        GameObject model = player.GetUsingGun().transform.Find("Model").gameObject;
        Boomer boomer = Level.WaitForBoomer(false);
        Level.Click("Canvas/HUD/btnThrowGrenade");
        Assert.False(model.activeSelf);
        Assert.False(IngameHUD.Ins.inputRightCorner.activeSelf);
        string output = Game.Output(() => Level.Wait(1.6f));
        Assert.Contains("[sound] Sounds/Misc/GrenadeExplose", output);
        Assert.Equal(0, boomer.GetCurrentHP());
        Assert.True(model.activeSelf);
        Assert.True(IngameHUD.Ins.inputRightCorner.activeSelf);
    }

    /// <summary>
    /// A 100-pixel drag to the right must turn the view partly right. A huge right-and-down drag
    /// must stop at the limits: forward.z of 0 means the yaw is at 90 degrees, and forward.y of
    /// -sin 80°, about -0.985, means the pitch stops 80 degrees down.
    /// </summary>
    [Fact]
    public void AimDragTurnsTheViewWithinTheLimits()
    {
        Level.Start();
        IDragHandler aim = GameObject.Find("Canvas/AimInput").GetComponent<IDragHandler>();
        aim.OnDrag(new PointerEventData { delta = new Vector2(100, 0) });
        Vector3 forward = Camera.main.transform.forward;
        Assert.True(forward.x > 0.1f && forward.x < 0.9f);
        aim.OnDrag(new PointerEventData { delta = new Vector2(10000, -10000) });
        forward = Camera.main.transform.forward;
        Assert.Equal(0f, forward.z, 3);
        Assert.Equal(-Mathf.Sin(80 * Mathf.Deg2Rad), forward.y, 3);
    }

    /// <summary>
    /// With 40 armor, a 30 hit leaves 10 armor and 100 HP. The next 30 hit takes the armor to 0 and
    /// still leaves 100 HP, so the 20 it could not absorb is not passed on to HP. Four more hits
    /// total 120, and HP must stop at 0 with the player dead.
    /// </summary>
    [Fact]
    public void PlayerDamageGoesToTheArmorUntilItIsGoneThenToHpDownToZero()
    {
        Player player = Level.Start();
        PlayerSave.Ins.armorRemainHP = 40;
        PlayerGetHitInfo hit = new PlayerGetHitInfo { zombie = Constants.ZCZombie.Boomer, dmg = 30 };
        EventManager.fire(Constants.ZCEvent.PlayerGetHit.ToString(), hit);
        Assert.Equal(10, player.GetCurArmor());
        Assert.Equal(100, player.GetCurHP());
        EventManager.fire(Constants.ZCEvent.PlayerGetHit.ToString(), hit);
        Assert.Equal(0, player.GetCurArmor());
        Assert.Equal(100, player.GetCurHP());
        for (int i = 0; i < 4; i++) EventManager.fire(Constants.ZCEvent.PlayerGetHit.ToString(), hit);
        Assert.Equal(0, player.GetCurHP());
        Assert.True(player.IsDead());
    }
}
