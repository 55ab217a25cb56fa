using UnityEngine;
using System.Collections.Generic;
public class Player : MonoBehaviour {
	
	public GrenadeThrower grenadeThrower;
	private BaseGun firstGun, secondGun, usingGun;
	private Dictionary<BaseGun, Constants.ZCGun> gunMapping = new Dictionary<BaseGun, Constants.ZCGun> ();
	private Transform container;
	private AccuracyProcessor firstGunAcc, secondGunAcc;
	private bool aiming, isZoomedIn;
	private int hp = 100;

	private BaseGun GetOtherGun(){
		if (usingGun == firstGun) {
			return secondGun;
		} else if (usingGun == secondGun) {
			return firstGun;
		}
		return usingGun;
	}
	public void ThrowGrenade(){
		grenadeThrower.gameObject.SetActive (true);
		Transform gunModel = Utils.FindDeepChild (usingGun.transform, "Model");
		gunModel.gameObject.SetActive (false);
		IngameHUD.Ins.EnableInputRightCorner (false);
		grenadeThrower.Throw (() => {
			grenadeThrower.gameObject.SetActive (false);
			gunModel.gameObject.SetActive (true);
			IngameHUD.Ins.EnableInputRightCorner (true);
		});
	}
	public void CreateGun(Constants.ZCGun firstGun, Constants.ZCGun secondGun){
		if (container == null) {
			InitContainer ();
		}
		this.firstGun = CreateGun (firstGun);
		firstGunAcc = this.firstGun.gameObject.GetComponent<AccuracyProcessor> ();
		initGunWithHUd (this.firstGun, IngameHUD.Ins);
		if (secondGun != Constants.ZCGun.None) {
			this.secondGun = CreateGun(secondGun);
			secondGunAcc = this.secondGun.gameObject.GetComponent<AccuracyProcessor> ();
		}
		usingGun = this.firstGun;
		this.firstGun.PerformShowUp ();
		gunMapping.Add (this.firstGun, firstGun);
		if (this.secondGun != null) {
			gunMapping.Add (this.secondGun, secondGun);
		}
	}

	internal float GetHPRatio ()
	{
		return GetCurHP () / GetMaxHP ();
	}

	internal bool IsAlive ()
	{
		return GetCurHP () > 0; 
	}

	private BaseGun CreateGun(Constants.ZCGun gun){
		BaseGun gunScript = null;
		Vector3 localPos = Vector3.zero;
		if (gun != Constants.ZCGun.None) {
			if (gun == Constants.ZCGun.M4A1) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.M4A1_WithHand.ToString ())) as GameObject).GetComponent<GunM4A1> ();
			} if (gun == Constants.ZCGun.M4A1VIP) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.M4A1VIP_WithHand.ToString ())) as GameObject).GetComponent<GunM4A1VIP> ();
			}
			else if (gun == Constants.ZCGun.Glock) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.Glock_WithHand.ToString())) as GameObject).GetComponent<GunGlock>();
			}
			else if (gun == Constants.ZCGun.KSG) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.KSG_WithHand.ToString())) as GameObject).GetComponent<GunKSG>();
			}
			else if (gun == Constants.ZCGun.P90) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.P90_WithHand.ToString())) as GameObject).GetComponent<GunP90>();
				localPos = new Vector3 (-4.43f, 0f, 0f);
			}
			else if (gun == Constants.ZCGun.P90VIP) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.P90VIP_WithHand.ToString())) as GameObject).GetComponent<GunP90VIP>();
				localPos = new Vector3 (-4.43f, 0f, 0f);
			}
			else if (gun == Constants.ZCGun.AK47) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.AK47_WithHand.ToString())) as GameObject).GetComponent<GunAK47>();
			}
			else if (gun == Constants.ZCGun.AK47VIP) {
				gunScript = (GameObject.Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.AK47VIP_WithHand.ToString())) as GameObject).GetComponent<GunAK47VIP>();
				localPos = new Vector3 (-4.43f, 0f, 0f);
			}

			gunScript.transform.SetParent (container);
			zeroOut (gunScript.transform);
			gunScript.transform.localPosition = gunScript.GetOffset ();
			gunScript.transform.localRotation = Quaternion.Euler (localPos);

			GunTechnicalProperties gunProperties = Controller.Ins.CreatePlayerGunProperties (Configurator.Ins.GetGunConfig (gun));
			SetGunProperties (gunScript, gunProperties, gun);
		}
		return gunScript;
	}

	internal void SetCurHP (int value)
	{
		hp = value;
	}

	private void SetGunProperties (BaseGun gun, GunTechnicalProperties gunProp, Constants.ZCGun gunName)
	{
		GunConfigurator gunConfigurator =  Configurator.Ins.GetGunConfig (gunName);
		gun.SetProperties (gunProp.dmg, gunProp.fRate, gunProp.acc, gunProp.reCoil, gunConfigurator.baseGunProperties.reloadTime, gunProp.reloadTime, gunConfigurator.clipSize);
	}
	public void zeroOut (Transform trans){
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		trans.rotation = transform.rotation;
	}

	private void InitContainer(){
		Transform containerObject = GameObject.Find ("PlayerContainer").transform;
		container = containerObject.transform.Find ("Player").transform;
	}

	public void ZoomOut (){
		if (!isZoomedIn) {
			return;
		}
		isZoomedIn = false;
		IngameHUD.Ins.ShowAimHUD (false);
		LeanTween.value (gameObject, (float fFiewOfView) => {
			Camera.main.fieldOfView = fFiewOfView;
		}, 30, 60, 0.25f);
	}
	private void ZoomIn() {
		if (isZoomedIn) {
			return;
		}
		isZoomedIn = true;
		IngameHUD.Ins.ShowAimHUD (true);
		LeanTween.value (gameObject, (float fFiewOfView) => {
			Camera.main.fieldOfView = fFiewOfView;
		}, 60, 30, 0.5f);
	}
	// Use this for initialization
	void Start () {
		EventManager.registerIfNotRegister (Constants.ZCEvent.AK47VIP_Reload.ToString(), OnAK47VIPReload);
	}
	void OnDestroy (){
		EventManager.removeListener (Constants.ZCEvent.AK47VIP_Reload.ToString(), OnAK47VIPReload);
	}
	private void OnAK47VIPReload (object data){
		if (aiming) {
			ZoomOut ();
			aiming = false;
		}
	}
	private void OnTouchAim (){
		aiming = !aiming;
		if (aiming) {
			ZoomIn ();
		} else {
			ZoomOut ();
		}
	}
	public void initGunWithHUd (BaseGun gun, IngameHUD hud){
		hud.EnableGrenadeButton (false);
		hud.EnableAnimButton (false);
		hud.SetActionWhenTouchAim (null);
		hud.SetActionWhenGrenadeLaunched (null);

		if (gun.GetType () == typeof(GunAK47VIP)) {
			hud.EnableAnimButton (true);
			hud.SetActionWhenTouchAim (OnTouchAim);
		} else if (gun.GetType () == typeof(GunM4A1VIP)) {
			GunM4A1VIP gunObj = gun as GunM4A1VIP;
			hud.EnableGrenadeButton (true);
			hud.SetActionWhenGrenadeLaunched (OnTouchGrenadeLaucher);
			hud.CountDownGrenadeLaucher (gunObj.GetAbilityCoolDownTime (), Configurator.Ins.GetM4A1VIPLaunchCoolDownTime ());
		}
		hud.setActionOnHoldDownFire (()=>{
			gun.PullTrigger();
		});
		hud.setActionOnReleaseFire(()=>{
			gun.ReleaseTrigger ();
		});
		hud.setActionOnPressReload(()=>{ 
			gun.OnPressReload();
		});
		hud.SetActionOnPressChangeWeapon (()=>{
			BaseGun nextGun = GetOtherGun();
			if (nextGun != null && usingGun.PerformShowDown()){
				if (aiming) {
					OnTouchAim ();
				}
				nextGun.PerformShowUp();
				usingGun = nextGun;
				initGunWithHUd (usingGun, hud);
			}
		});
	}
	private void OnTouchGrenadeLaucher (){
		GunM4A1VIP gunM4A1VIP = GetUsingGun() as GunM4A1VIP;
		bool fired = gunM4A1VIP.FireGrenade ();
		if (fired) {
			IngameHUD.Ins.CountDownGrenadeLaucher (Configurator.Ins.GetM4A1VIPLaunchCoolDownTime (), Configurator.Ins.GetM4A1VIPLaunchCoolDownTime ());
		}
	}

	internal BaseGun GetUsingGun ()
	{
		return usingGun;
	}

	internal Constants.ZCGun GetUsingGunName () {
		return gunMapping [usingGun];
	}

	void Update(){
		AccuracyProcessor accProc = null;
		if (usingGun == firstGun) {
			accProc = firstGunAcc;
		} else if (usingGun == secondGun) {
			accProc = secondGunAcc;
		}
		IngameHUD.Ins.SetCrossHairPrecision (accProc.GetValue ());
	}
	public Vector3 GetBarrelPosition(){
		return usingGun.GetBarrel().position;
	}
	internal int GetCurHP (){
		return hp;
	}

	internal float GetMaxHP ()
	{
		return 100f;
	}

	public bool IsDead(){
		return hp <= 0;
	}

	public bool TakeDamaged (int damage, out bool hitArmor){
		hitArmor = false;
		if (hp <= 0) {
			return true;
		} else {
			if (PlayerSave.Ins.armorRemainHP <= 0) {
				hp -= damage;
				if (hp < 0) {
					hp = 0;
				}
			} else {
				hitArmor = true; 
				PlayerSave.Ins.armorRemainHP -= damage;
				if (PlayerSave.Ins.armorRemainHP < 0) {
					PlayerSave.Ins.armorRemainHP = 0;
				}
			}
		}
		return hp <= 0;
	}
	internal int GetCurArmor (){
		return PlayerSave.Ins.armorRemainHP;
	}
	internal int GetMaxArmor (){
		return Configurator.Ins.GetListArmorCfg()[PlayerSave.Ins.armorLevelNum-1].hp;
	}
}
