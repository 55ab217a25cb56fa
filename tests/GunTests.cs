/*
 * Gun tests, each on a fresh level with the chosen guns in slots 1 and 2. The fire button is held
 * and released through IngameHUD over Level.Wait frames. Shots are measured by counting the sound
 * and spawn lines in the captured console output. Clicks, frame waits and animation events sent by
 * hand drive reload, weapon change, aim zoom, the grenade launcher and the laser.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GunTests
{
    /// <summary>
    /// Regex.Escape makes the brackets and slashes match literally, and the count is of
    /// non-overlapping occurrences.
    /// </summary>
    static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }
    /// <summary>
    /// The Glock prints this line once per shot, so counting it counts shots.
    /// </summary>
    const string GlockFire = "[sound] Sounds/Glock/Glock_Tieng Ban Sung";

    static string HoldFire(float seconds)
    {
        // Release comes only after the wait, so the number of shots follows the hold time and the
        // fire rate.
        return Game.Output(() => {
            IngameHUD.Ins.OnHoldDownFire();
            Level.Wait(seconds);
            IngameHUD.Ins.OnReleaseFire();
        });
    }

    /// <summary>
    /// The two holds total 1 s, or 30 frames, and that must give 4 or 5 Glock shots, each with one
    /// flare and one bullet line. The crosshair width stands for the spread. It must already be
    /// above 0 after 0.1 s and wider after the second hold.
    /// </summary>
    [Fact]
    public void HoldingFireShootsAtTheFireRateWithFlareBulletLineAndAGrowingSpread()
    {
        Level.Start();
        RectTransform crossHair = IngameHUD.Ins.crossHair;
        string output = HoldFire(0.1f);
        float firstSpread = crossHair.sizeDelta.x;
        output += HoldFire(0.9f);
        Assert.InRange(Count(output, GlockFire), 4, 5);
        Assert.Equal(Count(output, GlockFire), Count(output, "[spawn] Misc/Flare"));
        Assert.Equal(Count(output, GlockFire), Count(output, "[spawn] Misc/BulletLine"));
        Assert.True(firstSpread > 0 && crossHair.sizeDelta.x > firstSpread);
    }

    /// <summary>
    /// The first 3 s hold gives exactly 12 shots. Holding for the next 2.2 s gives none, as the
    /// reload runs. After that, 1 s gives 3 to 5 shots again.
    /// </summary>
    [Fact]
    public void AnEmptyClipReloadsFromTheReserveThenShootingGoesOn()
    {
        Level.Start();
        Assert.Equal(12, Count(HoldFire(3f), GlockFire));
        Assert.Equal(0, Count(HoldFire(2.2f), GlockFire));
        Assert.InRange(Count(HoldFire(1f), GlockFire), 3, 5);
    }

    /// <summary>
    /// The 0.6 s hold leaves the clip partly spent, so the reload button has something to fill.
    /// After 3 s, a 2.9 s hold gives exactly 12 shots, which is a full clip. The second 3 s wait
    /// lets the reload that follows the empty clip finish before the gun change.
    /// </summary>
    [Fact]
    public void ReloadButtonFillsTheClipAndChangeWeaponButtonSwitchesGuns()
    {
        Player player = Level.Start();
        HoldFire(0.6f);
        Level.Click("Canvas/HUD/InputRightCorner/btnReload");
        Level.Wait(3f);
        Assert.Equal(12, Count(HoldFire(2.9f), GlockFire));

        Level.Wait(3f);
        Level.Click("Canvas/HUD/InputRightCorner/btnChangeWeapon");
        Assert.Equal(Constants.ZCGun.P90, player.GetUsingGunName());
        Assert.Contains("[sound] Sounds/P90/P90_Shoot", HoldFire(0.1f));
    }

    /// <summary>
    /// The second slot is ZCGun.None, so the change button must leave the Glock in hand and still
    /// firing.
    /// </summary>
    [Fact]
    public void ChangeWeaponWithoutASecondGunKeepsTheFirstOneShooting()
    {
        Player player = Level.Start(Constants.ZCGun.Glock, Constants.ZCGun.None);
        Level.Click("Canvas/HUD/InputRightCorner/btnChangeWeapon");
        Assert.Equal(Constants.ZCGun.Glock, player.GetUsingGunName());
        Assert.Contains(GlockFire, HoldFire(0.1f));
    }

    /// <summary>
    /// KSG fills slot 2 in every case. GameObject.Find gives null both for a missing button and for
    /// a hidden one, so either passes the ability-button checks.
    /// </summary>
    [Theory]
    [InlineData(Constants.ZCGun.Glock, "Glock/Glock_Tieng Ban Sung")]
    [InlineData(Constants.ZCGun.P90, "P90/P90_Shoot")]
    [InlineData(Constants.ZCGun.M4A1, "M4A1/M4A1_Fire")]
    [InlineData(Constants.ZCGun.AK47, "AK47/AK47_Shoot")]
    public void PlainGunsShootWithTheirOwnSoundAndHaveNoAbilityButton(Constants.ZCGun gun, string sound)
    {
        Level.Start(gun, Constants.ZCGun.KSG);
        Assert.Contains("[sound] Sounds/" + sound, HoldFire(0.1f));
        Assert.Null(GameObject.Find("Canvas/HUD/btnAim"));
        Assert.Null(GameObject.Find("Canvas/HUD/btnGrenadeLauncher"));
    }

    /// <summary>
    /// The test runs in three parts. First, aim zooms the field of view from 60 to 30 within 0.6 s
    /// and shows AimHUD, and a second click goes back to 60 within 0.3 s. Second, a 3.5 s hold
    /// empties the clip, and the reload that follows must zoom out. Third, after 3 s for that
    /// reload, aiming and then changing weapon must also zoom out.
    /// </summary>
    [Fact]
    public void AK47VIPAimButtonZoomsInAndOutAndItsReloadOrAWeaponChangeZoomsOut()
    {
        Level.Start(Constants.ZCGun.AK47VIP);
        Level.Click("Canvas/HUD/btnAim");
        Level.Wait(0.6f);
        Assert.Equal(30f, Camera.main.fieldOfView);
        Assert.NotNull(GameObject.Find("Canvas/HUD/AimHUD"));
        Level.Click("Canvas/HUD/btnAim");
        Level.Wait(0.3f);
        Assert.Equal(60f, Camera.main.fieldOfView);

        Level.Click("Canvas/HUD/btnAim");
        Level.Wait(0.6f);
        HoldFire(3.5f);
        Level.Wait(0.3f);
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.Null(GameObject.Find("Canvas/HUD/AimHUD"));

        Level.Wait(3f);
        Level.Click("Canvas/HUD/btnAim");
        Level.Wait(0.6f);
        Level.Click("Canvas/HUD/InputRightCorner/btnChangeWeapon");
        Level.Wait(0.3f);
        Assert.Equal(60f, Camera.main.fieldOfView);
        Assert.Null(GameObject.Find("Canvas/HUD/AimHUD"));
    }

    /// <summary>
    /// Waits only for a Boomer to exist, not to arrive. The second click comes while the button is
    /// not interactable. Because Click still runs the listener, the missing launch sound proves the
    /// launcher checks its own cooldown. The camera must be off its rest position at (0, 1.6, 0)
    /// 2.1 s after launch and back 1.5 s later. The button must be usable again within about 10.6
    /// s.
    /// </summary>
    [Fact]
    public void M4A1VIPLaunchesAGrenadeThatKillsZombiesAndShakesTheCameraThenCoolsDown()
    {
        Level.Start(Constants.ZCGun.M4A1VIP);
        Boomer boomer = Level.WaitForBoomer(false);
        Transform cam = Camera.main.transform;
        string output = Game.Output(() => Level.Click("Canvas/HUD/btnGrenadeLauncher"));
        Assert.Contains("[sound] Sounds/Misc/M4A1_GreLaunch", output);
        Assert.Contains("[spawn] InGameWeapon/Grenade", output);
        Level.Wait(0.1f);
        Assert.False(IngameHUD.Ins.btnGrenadeLauncher.interactable);
        Assert.DoesNotContain("GreLaunch", Game.Output(() => Level.Click("Canvas/HUD/btnGrenadeLauncher")));

        Level.Wait(2f);
        Assert.Equal(0, boomer.GetCurrentHP());
        Assert.NotEqual(new Vector3(0, 1.6f, 0), cam.localPosition);
        Level.Wait(1.5f);
        Assert.Equal(new Vector3(0, 1.6f, 0), cam.localPosition);
        Level.Wait(7f);
        Assert.True(IngameHUD.Ins.btnGrenadeLauncher.interactable);
    }

    /// <summary>
    /// The laser object is taken from the P90VIP while it is in hand, so it can still be checked
    /// after the gun is switched away. It must hide as soon as the throw starts and be back 2.1 s
    /// later. After three weapon-change presses with short waits, it must be inactive.
    /// </summary>
    [Fact]
    public void P90VIPLaserHidesWhileAGrenadeIsThrownAndStaysOffOnceThePlayerChangesWeapon()
    {
        Level.Start(Constants.ZCGun.P90VIP, Constants.ZCGun.Glock);
        Level.Wait(1f);
        GameObject laser = ((GunP90VIP)Object.FindObjectsOfType<Player>()[0].GetUsingGun()).laserRenderer.gameObject;
        Assert.True(laser.activeSelf);
        Level.Click("Canvas/HUD/btnThrowGrenade");
        Assert.False(laser.activeSelf);
        Level.Wait(2.1f);
        Assert.True(laser.activeSelf);

        foreach (float wait in new[] { 0.1f, 0.1f, 1.1f })
        {
            Level.Click("Canvas/HUD/InputRightCorner/btnChangeWeapon");
            Level.Wait(wait);
        }
        Assert.False(laser.activeSelf);
    }

    /// <summary>
    /// A single shot at a Boomer standing at the destination must kill it. The Boomer faces -z, so
    /// the push away from the player is along +z, and its Hip rigidbody must be moving faster than
    /// 100. After the second shot, 6 shells remain. The reload animation events are sent by hand,
    /// and each put-bullet event adds one shell (6, 7, 8). Holding fire does nothing until the
    /// reload's last event, and after that one shot fires.
    /// </summary>
    [Fact]
    public void KSGReloadsAShellPerClipEventAndPushesTheBodyItKills()
    {
        Player player = Level.Start(Constants.ZCGun.KSG);
        FiringComp firing = player.GetUsingGun().GetComponent<FiringComp>();
        Boomer boomer = Level.WaitForBoomer();
        Level.Wait(0.5f);
        HoldFire(0.1f);
        Assert.Equal(0, boomer.GetCurrentHP());
        Assert.True(boomer.transform.Find("Hip").GetComponent<Rigidbody>().velocity.z > 100);

        Level.Wait(1f);
        HoldFire(0.1f);
        Assert.Equal(6, firing.GetRemainBullet());
        Level.Click("Canvas/HUD/InputRightCorner/btnReload");
        player.GetUsingGun().gameObject.SendMessage("OnAnimPutBulletInFinish");
        Assert.Equal(7, firing.GetRemainBullet());
        player.GetUsingGun().gameObject.SendMessage("OnAnimPutBulletInFinish");
        Assert.Equal(8, firing.GetRemainBullet());
        Assert.Equal(0, Count(HoldFire(0.5f), "KSG_Shoot"));
        player.GetUsingGun().gameObject.SendMessage("OnAnimReload3Finish");
        Level.Wait(0.3f);
        Assert.Equal(1, Count(HoldFire(0.1f), "KSG_Shoot"));
    }
}
