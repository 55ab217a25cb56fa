/*
 * Helpers the xUnit tests share. Game resets the saved player and captures what is printed to the
 * console, and Level builds a scene with the chosen guns and drives it in frames of 1/30 s through
 * Host.Frame. Level also waits for Boomers, collects event payloads and presses HUD buttons. Every
 * helper works on static state: PlayerPrefs, the PlayerSave instance, Console.Out, Time.timeScale
 * and the event registry. For that reason the assembly attribute turns off parallel test runs, and
 * each test starts from Level.Start or NewPlayer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Helpers of the tests: a new player's save, and what the game prints while an action runs.
static class Game
{
    public static PlayerSave NewPlayer()
    {
        // Wipes every PlayerPrefs key, so the save read back next has nothing from an earlier
        // test.
        PlayerPrefs.DeleteAll();
        return ReloadPlayer();
    }

    public static PlayerSave ReloadPlayer()
    {
        // Sets PlayerSave's private static field ins to null by reflection, then reads
        // PlayerSave.Ins again. The tests use this to check that a value was saved, by comparing
        // it before and after the reload.
        typeof(PlayerSave).GetField("ins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return PlayerSave.Ins;
    }

    public static string Output(Action action)
    {
        // Console.Out is swapped for a StringWriter while the action runs, and the finally block
        // puts it back even if the action throws. Nested calls keep their own text: an inner
        // Output restores the outer writer, so what the inner call caught is missing from the
        // outer result.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}

// The level as the example builds it, played frame by frame.
static class Level
{
    /// <summary>
    /// The defaults are the Glock in slot 1, the P90 in slot 2 and the City scene. The steps run in
    /// order: new save, guns, then the level event, and only then the scene build. Time.timeScale
    /// is reset because a slow-motion test may leave it below 1. A fixed random seed makes spawns
    /// and spread repeat from run to run.
    /// </summary>
    public static Player Start(Constants.ZCGun first = Constants.ZCGun.Glock, Constants.ZCGun second = Constants.ZCGun.P90, string scene = "City")
    {
        PlayerSave save = Game.NewPlayer();
        Equip(save, first, 1);
        Equip(save, second, 2);
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        EventManager.fire(Constants.ZCEvent.OnChooseLevel.ToString(), 1);
        Scenes.Build(scene);
        Wait(0.1f);
        // Level.Start waits 0.1 s, which is 3 frames, so the scene has run its first updates. It
        // then returns the first Player that is found.
        return Object.FindObjectsOfType<Player>()[0];
    }

    static void Equip(PlayerSave save, Constants.ZCGun gun, int slot)
    {
        // A GunSave is added only when the save has none for this gun, so calling this twice for
        // the same gun does not add a duplicate before it goes into the slot.
        if (save.GetGunSave(gun) == null) save.GetListGunSave().Add(new GunSave(gun, false, 0, 30, 0));
        save.SetEquipGun(gun, slot);
    }

    public static void Wait(float seconds)
    {
        // Turns seconds into whole 30 fps frames by rounding: 0.1 s gives 3 frames, 2.2 s gives
        // 66, and 0 or less gives none.
        for (int i = (int)System.Math.Round(seconds * 30); i > 0; i--) Host.Frame(1f / 30);
    }

    // Runs frames until a living Boomer is in the scene, then until it stands at the destination.
    public static Boomer WaitForBoomer(bool atDestination = true)
    {
        // Checks at most 900 frames, which is 30 s. The check runs before each frame, so a Boomer
        // that is already there comes back at once. A dead Boomer (HP 0) is ignored. With
        // atDestination set, z must also be below 4.1.
        for (int i = 0; i < 30 * 30; i++)
        {
            Boomer[] boomers = System.Array.FindAll(Object.FindObjectsOfType<Boomer>(), b => b.GetCurrentHP() > 0);
            if (boomers.Length > 0 && (!atDestination || boomers[0].transform.position.z < 4.1f)) return boomers[0];
            Host.Frame(1f / 30);
        }
        throw new System.TimeoutException("no Boomer");
    }

    public static List<object> Listen(Constants.ZCEvent evt)
    {
        List<object> fired = new List<object>();
        // Passes the list's Add as the handler, so each firing of the event appends its argument,
        // and the returned list keeps growing as the test runs.
        EventManager.registerIfNotRegister(evt.ToString(), fired.Add);
        return fired;
    }

    // One shot: the fire button pressed for a frame.
    public static string Shoot()
    {
        // Presses fire for exactly one frame, then waits 1 s (30 frames) so the shot and its
        // effects play out. The whole time is captured, so the result includes the sound and spawn
        // lines.
        return Game.Output(() => {
            IngameHUD.Ins.OnHoldDownFire();
            Host.Frame(1f / 30);
            IngameHUD.Ins.OnReleaseFire();
            Wait(1);
        });
    }

    public static void Click(string path)
    {
        // GameObject.Find only returns active objects, so a hidden button path throws here.
        // onClick.Invoke runs the listeners even when the button is not interactable, so any guard
        // has to be in the listener; the grenade cooldown test relies on this.
        GameObject.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }
}
