/*
 * Lazily created singleton holding the game's fixed tables: map waves, achievements, rank
 * thresholds, gun stats, chest rewards, boosts, daily bonuses, armor and zombie stats. The list
 * getters return the stored lists themselves, so a caller's edits change them for everyone.
 * Dictionary lookups throw on a missing key, and several getters return constants.
 */
using System.Collections.Generic;

public class Configurator {
	public class ArchievementCfg {
		public Constants.ArchievementType type;
	}

	public class ArmorCfg {
		public int hp;
	}

	public class ZombieCfg {
		public int hp;
		public float dmg;
	}

	private static Configurator ins;
	public static Configurator Ins {
		get {
			// The first access creates the instance, and later accesses reuse it.
			if (ins == null) {
				ins = new Configurator ();
			}
			return ins;
		}
	}

	/// <summary>
	/// Holds three maps, one per level. GetMapData(level) reads index level-1, so level 1 gives the
	/// two-wave map, and level 0 or 4 throws.
	/// </summary>
	private List<MapDataParser.MapData> listMapData = new List<MapDataParser.MapData> {
		Map (Wave ("2,4", 2), Wave ("1,3", 3)),
		Map (Wave ("2,4", 3), Wave ("1,3", 3), Wave ("1,2", 4)),
		Map (Wave ("1,3", 3), Wave ("1,2", 4), Wave ("1,2", 5))
	};

	private List<ArchievementCfg> listArchievementCfg = new List<ArchievementCfg> {
		new ArchievementCfg { type = Constants.ArchievementType.KillZombie },
		new ArchievementCfg { type = Constants.ArchievementType.FinishMission }
	};

	/// <summary>
	/// Rank thresholds in ascending order.
	/// </summary>
	private List<long> rankExpCfg = new List<long> { 0, 100, 300, 700, 1500, 3000, long.MaxValue };

	/// <summary>
	/// Gun(dmg, fRate, acc, reloadTime, clipSize): the Glock deals 25 damage, fires at rate 4, has
	/// accuracy 40, reloads in 1.5 and holds 12. Every gun gets a recoil of 1.5. ZCGun.None has no
	/// entry, so GetGunConfig(None) throws.
	/// </summary>
	private Dictionary<Constants.ZCGun, GunConfigurator> gunConfigs = new Dictionary<Constants.ZCGun, GunConfigurator> {
		{ Constants.ZCGun.Glock, Gun (25, 4, 40, 1.5f, 12) },
		{ Constants.ZCGun.P90, Gun (20, 12, 60, 1f, 50) },
		{ Constants.ZCGun.P90VIP, Gun (28, 14, 50, 1f, 50) },
		{ Constants.ZCGun.M4A1, Gun (30, 10, 50, 2f, 30) },
		{ Constants.ZCGun.M4A1VIP, Gun (35, 10, 45, 2f, 30) },
		{ Constants.ZCGun.KSG, Gun (90, 1.5f, 30, 4f, 8) },
		{ Constants.ZCGun.AK47, Gun (35, 9, 60, 2.5f, 30) },
		{ Constants.ZCGun.AK47VIP, Gun (40, 9, 50, 2.5f, 30) }
	};

	/// <summary>
	/// The chances add up to 100 (30+20+10+20+10+10). subType holds a different enum type depending
	/// on itemType.
	/// </summary>
	private List<ChestRewardItem> listChestItemConfig = new List<ChestRewardItem> {
		Chest (30, Constants.ItemType.Money, Constants.MoneyType.Cash, 500),
		Chest (20, Constants.ItemType.Money, Constants.MoneyType.Gold, 5),
		Chest (10, Constants.ItemType.Money, Constants.MoneyType.Gold, 20),
		Chest (20, Constants.ItemType.Item, Constants.Item.Medkit, 1),
		Chest (10, Constants.ItemType.Boost, Constants.BoostItem.Damage, 3),
		Chest (10, Constants.ItemType.Boost, Constants.BoostItem.FireRate, 3)
	};

	/// <summary>
	/// GetBoosItem returns the first entry whose name matches.
	/// </summary>
	private List<BoostItemInfo> listBoostItem = new List<BoostItemInfo> {
		new BoostItemInfo { name = Constants.BoostItem.Damage, description = "More damage for 3 missions", goldPrice = 10, amount = 3 },
		new BoostItemInfo { name = Constants.BoostItem.FireRate, description = "Faster fire for 3 missions", goldPrice = 10, amount = 3 },
		new BoostItemInfo { name = Constants.BoostItem.X2Dollar, description = "Double dollars from missions", goldPrice = 50, amount = -1 },
		new BoostItemInfo { name = Constants.BoostItem.X2Exp, description = "Double exp from missions", goldPrice = 50, amount = -1 },
		new BoostItemInfo { name = Constants.BoostItem.InfiniteBullet, description = "Never run out of ammo", goldPrice = 80, amount = -1 },
		new BoostItemInfo { name = Constants.BoostItem.NoReload, description = "Never reload", goldPrice = 80, amount = -1 }
	};

	/// <summary>
	/// Seven entries for days 1 to 7, matching the Day1 to Day7 items in the menu's daily bonus
	/// dialog.
	/// </summary>
	private List<DailyBonusModel> dailyBonusCfg = new List<DailyBonusModel> {
		Daily (1, Constants.ItemType.Money, Constants.MoneyType.Cash, 200),
		Daily (2, Constants.ItemType.Money, Constants.MoneyType.Gold, 2),
		Daily (3, Constants.ItemType.Item, Constants.Item.Medkit, 1),
		Daily (4, Constants.ItemType.Money, Constants.MoneyType.Cash, 500),
		Daily (5, Constants.ItemType.Boost, Constants.BoostItem.Damage, 2),
		Daily (6, Constants.ItemType.Money, Constants.MoneyType.Gold, 5),
		Daily (7, Constants.ItemType.Boost, Constants.BoostItem.FireRate, 3)
	};

	/// <summary>
	/// Three armor entries with hp 50, 100 and 150.
	/// </summary>
	private List<ArmorCfg> listArmorCfg = new List<ArmorCfg> {
		new ArmorCfg { hp = 50 }, new ArmorCfg { hp = 100 }, new ArmorCfg { hp = 150 }
	};

	/// <summary>
	/// Only the Boomer has an entry, so GetZombieCfg for any other type throws.
	/// </summary>
	private Dictionary<Constants.ZCZombie, ZombieCfg> zombieCfgs = new Dictionary<Constants.ZCZombie, ZombieCfg> {
		{ Constants.ZCZombie.Boomer, new ZombieCfg { hp = 150, dmg = 30 } }
	};

	private static MapDataParser.MapData Map (params MapDataParser.Wave[] waves){
		MapDataParser.MapData map = new MapDataParser.MapData ();
		map.spawnData = new MapDataParser.SpawnData ();
		map.spawnData.waves = new List<MapDataParser.Wave> (waves);
		return map;
	}

	// only Boomers have a zombie class, so the waves spawn Boomers
	private static MapDataParser.Wave Wave (string spawnTime, int boomer){
		return new MapDataParser.Wave { spawnTime = spawnTime, boomer = boomer };
	}

	private static GunConfigurator Gun (float dmg, float fRate, float acc, float reloadTime, int clipSize){
		GunTechnicalProperties properties = new GunTechnicalProperties { dmg = dmg, fRate = fRate, acc = acc, reCoil = 1.5f, reloadTime = reloadTime };
		return new GunConfigurator { baseGunProperties = properties, clipSize = clipSize };
	}

	private static ChestRewardItem Chest (float chance, Constants.ItemType itemType, object subType, int amount){
		return new ChestRewardItem { chance = chance, rewardItem = new RewardItem { itemType = itemType, subType = subType }, amount = amount };
	}

	private static DailyBonusModel Daily (int dayNum, Constants.ItemType itemType, object subEnum, int count){
		return new DailyBonusModel { dayNum = dayNum, itemType = itemType, subEnum = subEnum, count = count };
	}

	public MapDataParser.MapData GetMapData (int level){
		// Levels start at 1, hence the -1.
		return listMapData [level - 1];
	}

	public float GetWaveDelay (){
		return 5f;
	}

	public float GetDestroyBodySec (){
		return 3f;
	}

	public List<ArchievementCfg> GetListArchievementCfg (){
		return listArchievementCfg;
	}

	public List<long> GetRankExpCfg (){
		return rankExpCfg;
	}

	public GunConfigurator GetGunConfig (Constants.ZCGun gun){
		return gunConfigs [gun];
	}

	public float GetM4A1VIPLaunchCoolDownTime (){
		return 10f;
	}

	public double GetRecoilSpeed (){
		return 0.075;
	}

	public List<ChestRewardItem> GetListChestItemConfig (){
		return listChestItemConfig;
	}

	public BoostItemInfo GetBoosItem (Constants.BoostItem boostItem){
		return listBoostItem.Find (boost => boost.name == boostItem);
	}

	public List<DailyBonusModel> GetDailyBonusCfg (){
		return dailyBonusCfg;
	}

	public float GetMaxGlowValue (){
		return 2f;
	}

	public float GetMinGlowValue (){
		return 0.5f;
	}

	public float GetDmgMultBaseOnLimp (Constants.HitLimp limp, BaseZombie zombie){
		// Returns 2 whatever limp or zombie is passed.
		return 2f;
	}

	public List<ArmorCfg> GetListArmorCfg (){
		return listArmorCfg;
	}

	public ZombieCfg GetZombieCfg (Constants.ZCZombie zombie){
		return zombieCfgs [zombie];
	}
}
