/*
 * Drives an AK-style rifle on top of BaseGun. Awake sets its tuning values, fetches the sibling
 * firing, flare, aim, tracing and rendering components, and hooks FiringComp's callbacks; Start
 * hashes the animator state names that the other methods test. FiringComp's firable callback moves
 * the animator into Shoot, and OnBulletOut produces one shot's sound, recoil, trace and effects. A
 * reload closes FiringComp's trap door until a delayed refill. When the clip runs dry, a reload is
 * attempted and an AK47VIP_Reload event is fired.
 */
using UnityEngine;

public class GunAK47VIP : BaseGun {

	private int shootID;
	private int reloadID;
	private int changeWeaponID;
	private int idleID;
	private GunFlare gunFlare;
	private FiringComp firingComp;
	private BulletRenderer bulletRenderer;
	private AccuracyProcessor accProcessor;
	private BulletTracing bulletTrace;

	void Awake(){
		base.BaseAwake ();
		reloadLen = 2.5f;
		offset = new Vector3 (0.075f, -1.51f, 0.147f);
		showDownLen = 0.625f;
		accuracyPerShot = 30f;
		gunFlare = GetComponent<GunFlare> ();
		firingComp = GetComponent<FiringComp> ();
		bulletRenderer = GetComponent<BulletRenderer> ();
		accProcessor = GetComponent<AccuracyProcessor> ();
		bulletTrace = GetComponent<BulletTracing> ();
		firingComp.SetActionWhenFirable (OnTimeToShoot);
		// The event is fired even when OnPressReload's guards refuse to start a reload.
		firingComp.SetActionWhenOutOfBullet (delegate() {
			OnPressReload ();
			EventManager.fire(Constants.ZCEvent.AK47VIP_Reload.ToString ());
		});
	}

	void OnTimeToShoot(){
		// Restarts the shot animation only from Shoot or Idle, so firing cannot cut into a reload
		// or weapon change.
		if (IsAnimating (shootID) || IsAnimating (idleID)) {
			animator.SetTrigger ("TriggerShoot");
		}
	}

	void Start(){
		base.BaseStart ();
		shootID = Animator.StringToHash ("Shoot");
		reloadID = Animator.StringToHash ("Reload");
		changeWeaponID = Animator.StringToHash ("ChangeWeapon");
		idleID = Animator.StringToHash ("Idle");
	}

	public override void PullTrigger(){
		firingComp.PullTrigger ();
	}

	public override void ReleaseTrigger(){
		firingComp.ReleaseTrigger ();
		if (IsAnimating (shootID) || IsAnimating(idleID)) {
			animator.SetTrigger ("TriggerIdle");
		}
	}

	public override bool PerformShowDown(){
		if (!IsAnimating (idleID)) {
			return false;
		}
		animator.SetTrigger ("TriggerChangeWeapon");
		return true;
	}

	public override void PerformShowUp(){
		animator.SetTrigger ("TriggerShowWeapon");
	}

	public override void OnBulletOut(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.AK47_Fire.ToString ());
		gunFlare.Render ();
		Ray aimRay = accProcessor.GetAimRay (true);
		// Recoil
		LeanTween.rotateAroundLocal (owner.gameObject, Vector3.right, -reCoil, 0f);
		LeanTween.rotateAroundLocal (owner.gameObject, Vector3.right, reCoil, (float)Configurator.Ins.GetRecoilSpeed());
		// Bullet tracing
		HitInfo hitInfo = bulletTrace.Trace(aimRay, maxDistance, damagePerShot);
		// Output bullet fx
		bulletRenderer.Render (aimRay, hitInfo);
	}

	public override void OnPressReload(){
		// Requires the Shoot or Idle state, a clip that is not full, and spare ammo. The refill
		// runs 0.2 s after the reload length; for example, if GetAnimReloadLen returns 2.5, it
		// runs 2.7 s after the trigger.
		if ((IsAnimating (shootID) || IsAnimating (idleID)) && !firingComp.IsMaxBullet()
			&& Controller.Ins.GetUsingGunAvailableBullets() > 0) {
			firingComp.SetTrapDoorOpen (false);
			animator.SetTrigger ("TriggerReload");
			Invoker.invoke (delegate() {
				firingComp.SetTrapDoorOpen (true);
				firingComp.Reload ();
			}, GetAnimReloadLen () + 0.2f);
		}
	}

	public void OnAnimReloadClipOut(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.AK47_ReloadClipOut.ToString ());
	}

	override protected void OnFinishedSetGunProperties(){
		firingComp.Init (fireRate, clipSize);
		accProcessor.Init (accuracyPerShot, maxAccuracy, Controller.Ins.getCanvasRect().rect.width, Controller.Ins.getCanvasRect().rect.height , Camera.main);
	}

	public void OnAnimReloadClipIn(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.AK47_ReloadClipIn.ToString ());
	}

	public void OnAnimReloadDeploy(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.AK47_ReloadDeploy.ToString ());
	}

}
