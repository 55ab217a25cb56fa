using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests
{
    static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }

    [Fact]
    public void StartLoadsResourcesGivesSoundsToThePlayerAndFiresResourceLoaded()
    {
        List<object> loaded = Level.Listen(Constants.ZCEvent.ResourceLoaded);
        string output = Game.Output(() => Level.Start());
        Assert.Single(loaded);
        Assert.Contains("[sound] Sounds/Misc/ZCHorrorTheme (loop)", output);
        Assert.Equal("Boomer", ResourceLoader.Ins.GetMiscResource(Constants.ZCResName.Boomer.ToString()).name);
    }

    [Fact]
    public void DirectorShowsOneBarrelAtMostPlaysTheScenesMusicAndStopsItOnMissionSuccess()
    {
        string output = Game.Output(() => Level.Start(scene: "Subway"));
        Assert.InRange(Director.Ins.barrelsContainer.Cast<Transform>().Count(b => b.gameObject.activeSelf), 0, 1);
        Assert.Contains("[sound] Sounds/Misc/ZCHorrorTheme2 (loop)", output);
        output = Game.Output(() => EventManager.fire(Constants.ZCEvent.OnMissionSuccess.ToString(), null));
        Assert.Contains("[sound] stop Sounds/Misc/ZCHorrorTheme2", output);
    }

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
        Assert.Equal(5, spawns.Count);
        Assert.All(spawns, s => Assert.Contains(s, spawnPoints));
        for (int i = 1; i < spawns.Count; i++) Assert.NotEqual(spawns[i - 1], spawns[i]);
        Assert.InRange(times[0], 2f, 4.1f);
        Assert.InRange(times[2] - times[1] - 4.5f, Configurator.Ins.GetWaveDelay(), Configurator.Ins.GetWaveDelay() + 0.1f);
        Assert.Single(endWave);
        Assert.Single(success);
    }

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
}
