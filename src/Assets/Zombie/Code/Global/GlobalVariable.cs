using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[Serializable]
public class GunSave{
	public Constants.ZCGun name;
	public bool equipped;
	public int currentStarIdx;
	public int currentBullet;
	public int equipSlot = 1;

	public GunSave (Constants.ZCGun gunName, bool equipped, int currentStar, int currentBullet, int equipSlot){
		name = gunName;
		this.equipped = equipped;
		currentStarIdx = currentStar;
		this.currentBullet = currentBullet;
		this.equipSlot = equipSlot;
	}

	public GunSave (){

	}
}

public class PlayerSave {
	public long gold = 10;
	public long dollar = 10000;
	public long exp = 0;
	private static PlayerSave ins;
	private List<GunSave> listOwnedGun = new List<GunSave> ();
	public int curMissionIdx;

	public GunSave[] arrListOwnGun;

	public int armorLevelNum = 1;
	public int armorRemainHP = 2;
	public int boostDmgNum = 0;
	public int boostFRateNum = 0;
	public bool noReload = false;
	public bool infiniteBullet = false;
	public bool x2Dollar = false;
	public bool x2Exp = false;
	public int grenadeNum = 0;
	public int medKitNum = 0;

	public List<ArchievementSave> listArchievement;
	public int claimedLoginStreak = 0;
	public int invitedFriendsCount = 0;
	public int claimedInviteFriendsCount = 0;
	public bool chargedFirstTime = false;
	public int tapjoyBalance = 0;

	public List<int> listFinishedMissionsIdx;

	[Serializable]
	public class ArchievementSave {
		public Constants.ArchievementType type;
		public int process;
		public int claimedCount;
	}

	private List<QuestModel> listQuests = new List<QuestModel>();
	public QuestModel[] arrlistQuests = new QuestModel[0];
	public int claimAllDailyQuestDay = -1;

	// setting
	public int lastLoginDay = -1;
	public int loginStreak = 1;
	public bool soundOn = true;
	public bool musicOn = true;
	public float sensitive = 0.5f;

	/// <summary>
	/// trainingMileStone here
	/// </summary>
	public List<long> listTrainingMileStone = new List<long>();

	/// <summary>
	/// Gets the Singleton instance
	/// </summary>
	/// <value>The ins.</value>
	public static PlayerSave Ins{
		get{
			if (ins == null) {
				ins = new PlayerSave ();
				/// load data
				LoadPlayerData ();
			}
			return ins;
		}
	}
	public void Reset () //to new play;
	{
		PlayerPrefs.DeleteKey ("firstTimePlay");

		ins.listOwnedGun = new List<GunSave> ();
		if (ins.GetGunSave (Constants.ZCGun.Glock) == null) {
			ins.listOwnedGun.Add (new GunSave (Constants.ZCGun.Glock, true, 0, 30, 1));
		}
		if (ins.GetGunSave (Constants.ZCGun.P90) == null) {
			ins.listOwnedGun.Add (new GunSave(Constants.ZCGun.P90, true, 0, 30, 2));
		}
			
		gold = 500;
		dollar = 1000;
		exp = 0;

		boostDmgNum = 0;
		boostFRateNum = 0;
		noReload = false;
		infiniteBullet = false;
		x2Dollar = false;
		x2Exp = false;

		lastLoginDay = -1;
		loginStreak = 1;
		claimedLoginStreak = 0;

		listQuests = new List<QuestModel> ();
		listArchievement = new List<ArchievementSave> ();

		chargedFirstTime = false;
		curMissionIdx = 0;
		listFinishedMissionsIdx = new List<int> ();
	}

	internal void SetGold (int balance)
	{
		gold = balance;
	}

	public List<GunSave> GetListGunSave (){
		return listOwnedGun;
	}

	private void SetDefaultData () {
		ins.Reset ();
	}

	private static void LoadPlayerData(){
		int expectVersion = 10;
		if (!PlayerPrefs.HasKey ("version")) {
			PlayerPrefs.SetInt ("version", expectVersion);
			ins.SetDefaultData ();
		} else {
			string playerData = PlayerPrefs.GetString ("playerZCData");
			PlayerSave loadedData = JsonUtility.FromJson<PlayerSave> (playerData);
			ins = loadedData;
			if (ins.arrListOwnGun == null) {
				ins.arrListOwnGun = new GunSave[0];
			}
			ins.listOwnedGun = new List<GunSave> (ins.arrListOwnGun);
			ins.listQuests = new List<QuestModel> (ins.arrlistQuests);
			int version = PlayerPrefs.GetInt ("version");
			if (version < expectVersion) {
				PlayerPrefs.SetInt ("version", expectVersion);
			}
		}
		/////// init data
		InitPlayerData ();
		/// update data
		UpdatePlayerData ();

		ins.Save ();
	}

	private static void InitPlayerData ()
	{
		foreach (Configurator.ArchievementCfg archCfg in Configurator.Ins.GetListArchievementCfg()) {
			ArchievementSave playerSaveArchievement = GameUtils.Ins.GetPlayerArchievement (archCfg);
			if (playerSaveArchievement == null) {
				playerSaveArchievement = new ArchievementSave ();
				playerSaveArchievement.type = archCfg.type;
				playerSaveArchievement.process = 0;
				ins.listArchievement.Add (playerSaveArchievement);
			}
		}
	}

	private static void UpdatePlayerData ()
	{
		/// if player save 1.2 -> 1.3, with 1.3 we add a field, list field finished mission idx, if we got curMissionIdx, this mean 
		/// we was save by version 1.2
		if (ins.curMissionIdx > 0) {
			ins.listFinishedMissionsIdx.Clear ();
			for (int i = 0; i < ins.curMissionIdx; i++) {
				ins.listFinishedMissionsIdx.Add (i);
			}
			ins.curMissionIdx = 0;
		}

		int today = Utils.GetCurrentDayOfYear ();
		if (ins.lastLoginDay != today) {
			if (ins.lastLoginDay == today - 1 && ins.loginStreak < Configurator.Ins.GetDailyBonusCfg ().Count) {
				ins.loginStreak++;
			} else {
				ins.loginStreak = 1;
			}
			ins.claimedLoginStreak = 0;
			ins.lastLoginDay = today;
		}
	}

	private void UpgradeVersion (int fromVersion){
	}

	internal void AddExp (int totalRewardExp)
	{
		int oldRank = GetRank (exp);
		exp += totalRewardExp;
		int newRank = GetRank (exp);
		if (oldRank != newRank)
		{	
			EventManager.fire(Constants.ZCEvent.RankUp.ToString(), newRank, true);
			ZCAnalytics.LogUserRankUp (newRank);
		}
	}

	public int GetRank ()
	{
		return GetRank (exp);
	}


	public int GetRank (long exp)
	{
		List<long> rankCfgs = Configurator.Ins.GetRankExpCfg ();
		for (int i = 0; i < rankCfgs.Count - 1; i ++) {
			if (exp >= rankCfgs [i] && exp < rankCfgs [i+1]) {
				return i + 1;
			}
		}
		Debug.Log ("error");
		return 0;
	}

	internal Constants.ZCGun GetGunAtSlot (int slotNumber)
	{
		foreach(GunSave gunSave in listOwnedGun){
			if (gunSave.equipped && gunSave.equipSlot == slotNumber) {
				return gunSave.name;
			}
		}
		return Constants.ZCGun.None;
	}

	//Equip slot begin 1
	//0 MEans not equip;
	internal GunSave GetGunSaveAtSlot (int slotNumber)
	{
		foreach(GunSave gunSave in listOwnedGun){
			if (gunSave.equipped && gunSave.equipSlot == slotNumber) {
				return gunSave;
			}
		}
		return null;
	}

	internal void SetEquipGun (Constants.ZCGun gun, int slotNum)
	{
		GunSave gunSave = GetGunSave (gun);
		if (gunSave != null) {
			GunSave gunSaveAtSlot = GetGunSaveAtSlot(slotNum);
			if (gunSaveAtSlot != null) {
				if (gunSaveAtSlot.name == gunSave.name) { // choose the same gun -> just return
					return;
				}
				gunSaveAtSlot.equipped = gunSave.equipped;
				gunSaveAtSlot.equipSlot = gunSave.equipSlot;
			}
			gunSave.equipped = true;
			gunSave.equipSlot = slotNum;
		}
	}

	public void Save ()
	{
		arrListOwnGun = listOwnedGun.ToArray ();
		arrlistQuests = listQuests.ToArray ();
		string jsonData = JsonUtility.ToJson (this);
		PlayerPrefs.SetString ("playerZCData", jsonData);
	}

	internal GunSave GetGunSave( Constants.ZCGun gunName)
	{
		foreach(GunSave gunSave in listOwnedGun){
			if (gunSave.name == gunName) {
				return gunSave;
			}
		}
		return null;
	}

	#region Financial stuffs

	public bool AffordableDollar (long value)
	{
		Debug.Log ("dollar:" + dollar + ", value:" + value);
		return dollar >= value;
	}

	public bool AffordableGold(long value)
	{
		return gold >= value;
	}

	public void SubDollar (long value)
	{
		dollar += value;
	}

	public void SubGold(long value)
	{
		gold += value;
	}
	#endregion

	public void AddGold (long value)
	{
		gold += value;
	}

	public void AddDollar (long value)
	{
		dollar += value;
	}

	public List<QuestModel> GetListQuest ()
	{
		return listQuests;
	}
}
