/// <summary>
/// Holds the game's named values as nested enums: events, sounds, resources, zombie and gun kinds,
/// shop items and boosts, money, hit parts, achievements and languages. Other code turns some into
/// strings with ToString, such as GunHit as an EventManager event name, and Prop matches zombie
/// names to resource names, so renaming a member changes those strings.
/// </summary>
public class Constants {
	public enum ZCEvent {
		OnMissionSuccess, ZombieDie, EndWave, ResourceLoaded, RankUp, AK47VIP_Reload, ThrowGrenade, GunHit, PlayerGetHit,
		TapjoyOpenChestComplete, ToWordMapScene, UI_ToStoreScene, UI_Click_Yes_BuyItem, UI_Click_Yes_BuyBoost, UI_Click_GunInShop, OnChooseLevel
	}

	public enum ZCSound {
		SlowMo_1, SlowMo_2, HorrorSound1, GrenadeBoom, HeadShot, FireInTheHole, M4A1_GreLaunch, Intensity_Medium, Intensity_Hard,
		Boomer_Die, MissionAccomplished, MissionFailed, OpenChest, OnFight, ZombieDieNormal, ZombieDieByKSG, FemaleCilivianGetHit, ChooseWeapon,
		ZombieSpawn1, ZombieSpawn2, ZombieSpawn3, ZombieSpawn4, ZombieSpawnBoomer, OutOfAmmo, HorrorTheme1, HorrorTheme2, MainTheme, MainTheme2,
		AK47_Fire, AK47_ReloadClipOut, AK47_ReloadClipIn, AK47_ReloadDeploy, P90_Fire, P90_ClipOut, P90_ClipIn, P90_Deploy,
		KSG_Fire, KSG_ReloadAfterShoot, KSG_PutBulletIn, M4A1_Fire, M4A1_ReloadClipOut, M4A1_ReloadClipIn, M4A1_ReloadDeploy,
		Glock_Fire, Glock_ReloadClipOut, Glock_ReloadClipIn, Glock_ReloadDeploy
	}

	/// <summary>
	/// Prop parses these names as ZCResName, which has Walker, Skinner, Swat, Creeper and Boomer
	/// but not None, Witcher or Nemesis.
	/// </summary>
	public enum ZCZombie { None, Walker, Skinner, Swat, Creeper, Boomer, Witcher, Nemesis }

	public enum ZCResName {
		Font_Common, Font_Archen, Font_GoThic, Fx_BulletHitBlood, Fx_CameraBlood, Walker, Skinner, Creeper, Boomer, Swat, BulletLine, GunFlare,
		M4A1_WithHand, M4A1VIP_WithHand, Glock_WithHand, KSG_WithHand, P90_WithHand, P90VIP_WithHand, AK47_WithHand, AK47VIP_WithHand,
		Bullet, BulletHole, LevelChoose, GunInShop
	}

	public enum ZCGun { None, Glock, P90, M4A1, M4A1VIP, KSG, P90VIP, AK47, AK47VIP }

	/// <summary>
	/// Utility is an alias with Item's value 1, so the two compare equal once stored.
	/// </summary>
	public enum ItemType { Boost, Item, Money, Utility = Item }

	/// <summary>
	/// X3Ammo and Triple share InfiniteBullet's value 4, so all three compare equal; NoReload stays
	/// 5.
	/// </summary>
	public enum BoostItem { Damage, FireRate, X2Dollar, X2Exp, InfiniteBullet, NoReload, X3Ammo = InfiniteBullet, Triple = InfiniteBullet }

	public enum Item { Ammo, GrenadeLauncher, Medkit }

	public enum MoneyType { Cash, Gold }

	public enum HitLimp { Head }

	public enum ArchievementType { KillZombie, FinishMission }

	public enum LanguageName { English }
}
