/*
 * Plain data holders passed between shop, reward, chest, combat and gun setup code; none has
 * methods.
 */
using System;
using System.Collections.Generic;

public class ItemInfo {
	public Constants.Item name;
	public string itemName;
	public long priceGold;
	public int amount;
}

public class BoostItemInfo {
	public Constants.BoostItem name;
	public string description;
	public long goldPrice;
	public int amount; // -1 means permanent
}

public class DailyBonusModel {
	public int dayNum;
	public Constants.ItemType itemType;
	public object subEnum;
	public int count;
}

public class RewardItem {
	public Constants.ItemType itemType;
	public object subType;
}

public class ChestRewardItem {
	public float chance;
	public RewardItem rewardItem;
	public int amount;
}

[Serializable]
public class QuestModel {
}

public class PlayerGetHitInfo {
	public Constants.ZCZombie zombie;
	public float dmg;
}

public class HitInfo {
	/// <summary>
	/// Key for tagData, which stays null when BulletTracing.Trace gets no tag data.
	/// </summary>
	public const string bulletForce = "bulletForce";
	public UnityEngine.RaycastHit rayCastInfo;
	public float damage;
	/// <summary>
	/// Null unless the tracer was given a dictionary.
	/// </summary>
	public Dictionary<string, object> tagData;
}

public class GunTechnicalProperties {
	public float dmg;
	public float fRate;
	public float acc;
	public float reCoil;
	public float reloadTime;
}

public class GunConfigurator {
	public GunTechnicalProperties baseGunProperties;
	public int clipSize;
}
