/*
 * Loads assets from Unity Resources folders and hands them out by name. Awake fills a table of
 * fonts, effects, character and weapon prefabs. Start then builds a sound table, gives it to
 * SoundPlayer and fires ResourceLoaded. Load<T> is a separate path-based loader with an opt-in
 * cache. Keys are Constants enum values turned into strings with ToString, so callers must look
 * things up with the same enum names.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceLoader : MonoBehaviour {
    /// <summary>
    /// Singleton reference, set by the first ResourceLoader to run Awake.
    /// </summary>
    private static ResourceLoader ins;
    public static ResourceLoader Ins {
        get { return ins; }
    }
    /// <summary>
    /// Maps an enum name to its preloaded asset and is filled once in Awake. A value is whatever
    /// Resources.Load returned, which is null for a path that has no asset.
    /// </summary>
    private Dictionary<string, Object> dicMisc = new Dictionary<string, Object>();
    /// <summary>
    /// Path-keyed store read by Load; entries appear only when a caller passes cache as true.
    /// </summary>
    private Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();
    void Awake() {
        // Only the first instance assigns the singleton and preloads. A later instance skips both
        // and leaves its own dicMisc empty.
        if (ins == null) {
            ins = GetComponent<ResourceLoader>();
            loadMisc();
        }
    }

    /// <summary>
    /// Runs in Start, after the Awake calls of objects present at scene load. ResourceLoaded fires
    /// only after initSound has received the sound table. This method has no first-instance guard,
    /// so each instance builds a table and fires the event.
    /// </summary>
    void Start() {
        SoundPlayer.Ins.initSound(loadSound());
        EventManager.fire(Constants.ZCEvent.ResourceLoaded.ToString(), null);
    }

    public T Load<T>(string path) where T : Object {
        // Uncached by default: the call reaches Resources.Load unless some earlier call cached
        // this path.
        return Load<T>(path, false);
    }

    public T Load<T>(string path, bool cache) where T : Object {
        Object res;
        // A cached path is returned whatever T is. The stored Object is cast with as, so asking
        // for a different type than the asset's yields null rather than throwing.
        if (!resourceCache.TryGetValue(path, out res)) {
            // A missing asset gives null. With cache true that null is stored too, so later calls
            // for the path keep returning null without loading again.
            res = UnityEngine.Resources.Load<T>(path);
            if (cache) {
                // Add throws on a duplicate key, but it is only reached after TryGetValue missed,
                // so the path is always new here.
                resourceCache.Add(path, res);
            }
        }
        return res as T;
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for any name that loadMisc did not add.
    /// </summary>
    public UnityEngine.Object GetMiscResource(string zcResName) {
        return dicMisc[zcResName];
    }

    /// <summary>
    /// Each Add uses an enum name as its key; a repeated key would throw ArgumentException and stop
    /// the remaining loads.
    /// </summary>
    private void loadMisc() {
        // Fonts load with a type filter. The other entries use untyped Load and come back as plain
        // Object, e.g. WalkerSpawner instantiates character entries and casts them to GameObject.
        dicMisc.Add(Constants.ZCResName.Font_Common.ToString(), UnityEngine.Resources.Load<Font>("Fonts/UTM Swiss CondensedBold"));
        dicMisc.Add(Constants.ZCResName.Font_Archen.ToString(), UnityEngine.Resources.Load<Font>("Fonts/Aachen Bold"));
        dicMisc.Add(Constants.ZCResName.Font_GoThic.ToString(), UnityEngine.Resources.Load<Font>("Fonts/UTM Alter Gothic"));
        dicMisc.Add(Constants.ZCResName.Fx_BulletHitBlood.ToString(), UnityEngine.Resources.Load("Fx/fx_blood_01"));
        dicMisc.Add(Constants.ZCResName.Fx_CameraBlood.ToString(), UnityEngine.Resources.Load("Fx/CameraBlood_1"));
        // Character prefabs that WalkerSpawner fetches through the name returned by
        // Prop.Ins.GetResourceName.
        dicMisc.Add(Constants.ZCResName.Walker.ToString(), UnityEngine.Resources.Load("Characters/Walker"));
        dicMisc.Add(Constants.ZCResName.Skinner.ToString(), UnityEngine.Resources.Load("Characters/Skinner"));
        dicMisc.Add(Constants.ZCResName.Creeper.ToString(), UnityEngine.Resources.Load("Characters/Creeper"));
        dicMisc.Add(Constants.ZCResName.Boomer.ToString(), UnityEngine.Resources.Load("Characters/Boomer"));
        dicMisc.Add(Constants.ZCResName.Swat.ToString(), UnityEngine.Resources.Load("Characters/Swat"));
        dicMisc.Add(Constants.ZCResName.BulletLine.ToString(), UnityEngine.Resources.Load("Misc/BulletLine"));
        dicMisc.Add(Constants.ZCResName.GunFlare.ToString(), UnityEngine.Resources.Load("Misc/Flare"));
        dicMisc.Add(Constants.ZCResName.M4A1_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/M4A1"));
        dicMisc.Add(Constants.ZCResName.M4A1VIP_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/M4A1_VIP"));
        dicMisc.Add(Constants.ZCResName.Glock_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/Glock"));
        dicMisc.Add(Constants.ZCResName.KSG_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/KSG"));
        dicMisc.Add(Constants.ZCResName.P90_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/P90"));
        dicMisc.Add(Constants.ZCResName.P90VIP_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/P90_VIP"));
        dicMisc.Add(Constants.ZCResName.AK47_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/AK47"));
        dicMisc.Add(Constants.ZCResName.AK47VIP_WithHand.ToString(), UnityEngine.Resources.Load("InGameWeapon/AK47_VIP"));
        dicMisc.Add(Constants.ZCResName.Bullet.ToString(), UnityEngine.Resources.Load("Misc/Bullet"));
        dicMisc.Add(Constants.ZCResName.BulletHole.ToString(), UnityEngine.Resources.Load("Misc/BulletHole"));
        dicMisc.Add(Constants.ZCResName.LevelChoose.ToString(), UnityEngine.Resources.Load("UI/LevelChoose"));
        dicMisc.Add(Constants.ZCResName.GunInShop.ToString(), UnityEngine.Resources.Load("UI/GunInShop"));
    }

    internal Dictionary<string, string> GetLanguageDictionary(Constants.LanguageName curLanName) {
        return null;
    }

    /// <summary>
    /// Builds a new sound-name to AudioClip table on each call. The table is not kept here; Start
    /// hands it to SoundPlayer.initSound.
    /// </summary>
    private Dictionary<string, AudioClip> loadSound() {
        Dictionary<string, AudioClip> dicAudio = new Dictionary<string, AudioClip>();
        // Clips load with the AudioClip type filter, so a missing file or an asset of another type
        // leaves null under its key.
        dicAudio.Add(Constants.ZCSound.SlowMo_1.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/SlowMo_1"));
        dicAudio.Add(Constants.ZCSound.SlowMo_2.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/SlowMo_2"));
        // HorrorSound1 is the clip Director replays every 7–20 seconds.
        dicAudio.Add(Constants.ZCSound.HorrorSound1.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/walkandgrunt"));
        dicAudio.Add(Constants.ZCSound.GrenadeBoom.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/GrenadeExplose"));
        dicAudio.Add(Constants.ZCSound.HeadShot.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/Headshot"));
        dicAudio.Add(Constants.ZCSound.FireInTheHole.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/FireInTheHole"));
        dicAudio.Add(Constants.ZCSound.M4A1_GreLaunch.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/M4A1_GreLaunch"));
        dicAudio.Add(Constants.ZCSound.Intensity_Medium.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/Intensity_medium"));
        dicAudio.Add(Constants.ZCSound.Intensity_Hard.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/Intensity_hard"));
        dicAudio.Add(Constants.ZCSound.Boomer_Die.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/Boomer_Die"));
        dicAudio.Add(Constants.ZCSound.MissionAccomplished.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/MissionAccomplish"));
        dicAudio.Add(Constants.ZCSound.MissionFailed.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/MissionFailed"));
        dicAudio.Add(Constants.ZCSound.OpenChest.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/OpenChest"));
        dicAudio.Add(Constants.ZCSound.OnFight.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/OnFight"));
        dicAudio.Add(Constants.ZCSound.ZombieDieNormal.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/ZombieDie"));
        dicAudio.Add(Constants.ZCSound.ZombieDieByKSG.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/ZombieDie2"));
        dicAudio.Add(Constants.ZCSound.FemaleCilivianGetHit.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/FemaleCilivianGetHit"));
        dicAudio.Add(Constants.ZCSound.ChooseWeapon.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/ChooseWeapon"));

        // WalkerSpawner builds these four keys from "ZombieSpawn" plus 1–4, so these enum names
        // must stay in step with that string.
        dicAudio.Add(Constants.ZCSound.ZombieSpawn1.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/zombieSpawn1"));
        dicAudio.Add(Constants.ZCSound.ZombieSpawn2.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/zombieSpawn2"));
        dicAudio.Add(Constants.ZCSound.ZombieSpawn3.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/zombieSpawn3"));
        dicAudio.Add(Constants.ZCSound.ZombieSpawn4.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/zombieSpawn4"));
        // Boomer spawns play this key instead of a numbered one.
        dicAudio.Add(Constants.ZCSound.ZombieSpawnBoomer.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/zombieSpawnBoomer"));

        dicAudio.Add(Constants.ZCSound.OutOfAmmo.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/OutOfAmmo"));

        // The two themes that Director.Action switches to, chosen by scene name.
        dicAudio.Add(Constants.ZCSound.HorrorTheme1.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/ZCHorrorTheme"));
        dicAudio.Add(Constants.ZCSound.HorrorTheme2.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/ZCHorrorTheme2"));

        dicAudio.Add(Constants.ZCSound.MainTheme.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/MainTheme"));
        // The key and the file name differ here, so keys cannot be derived from file names.
        dicAudio.Add(Constants.ZCSound.MainTheme2.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Misc/PrepareToFight"));

        //AK47
        dicAudio.Add(Constants.ZCSound.AK47_Fire.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/AK47/AK47_Shoot"));
        dicAudio.Add(Constants.ZCSound.AK47_ReloadClipOut.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/AK47/AK47_clipOut"));
        dicAudio.Add(Constants.ZCSound.AK47_ReloadClipIn.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/AK47/AK47_clipIn"));
        dicAudio.Add(Constants.ZCSound.AK47_ReloadDeploy.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/AK47/AK47_deploy"));
        //P90
        dicAudio.Add(Constants.ZCSound.P90_Fire.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/P90/P90_Shoot"));
        dicAudio.Add(Constants.ZCSound.P90_ClipOut.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/P90/P90_clipOut"));
        dicAudio.Add(Constants.ZCSound.P90_ClipIn.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/P90/P90_clipIn"));
        dicAudio.Add(Constants.ZCSound.P90_Deploy.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/P90/P90_deploy"));
        //KSG
        dicAudio.Add(Constants.ZCSound.KSG_Fire.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/KSG/KSG_Shoot"));
        dicAudio.Add(Constants.ZCSound.KSG_ReloadAfterShoot.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/KSG/KSG_ReloadAfterShoot"));
        dicAudio.Add(Constants.ZCSound.KSG_PutBulletIn.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/KSG/KSG_PutBulletIn"));
        //M4A1
        dicAudio.Add(Constants.ZCSound.M4A1_Fire.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/M4A1/M4A1_Fire"));
        dicAudio.Add(Constants.ZCSound.M4A1_ReloadClipOut.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/M4A1/M4A1_clipout"));
        dicAudio.Add(Constants.ZCSound.M4A1_ReloadClipIn.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/M4A1/M4A1_clipin"));
        dicAudio.Add(Constants.ZCSound.M4A1_ReloadDeploy.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/M4A1/M4A1_deploy"));
        //Glock
        dicAudio.Add(Constants.ZCSound.Glock_Fire.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Glock/Glock_Tieng Ban Sung"));
        dicAudio.Add(Constants.ZCSound.Glock_ReloadClipOut.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Glock/Glock_Buoc1 GoBangDan"));
        dicAudio.Add(Constants.ZCSound.Glock_ReloadClipIn.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Glock/Glock_Buoc2 GanBangDan"));
        dicAudio.Add(Constants.ZCSound.Glock_ReloadDeploy.ToString(), UnityEngine.Resources.Load<AudioClip>("Sounds/Glock/Glock_Buoc3 KeoThanhSung"));
        // The caller receives the only reference to this table.
        return dicAudio;
    }
}
