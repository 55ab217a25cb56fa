/*
 * Drives a shotgun that reloads shell by shell. OnPressReload only closes FiringComp's trap door
 * and starts the reload animation, and animation events then add the rounds. Each
 * OnAnimPutBulletInFinish loads one round and either repeats the Reload2 loop or moves on to
 * Reload3, whose finish event reopens the trap door after 0.2 s. Pulling the trigger mid-loop with
 * rounds loaded jumps to Reload3 instead of firing. Each shot also passes a bullet force along the
 * aim ray to the tracer.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunKSG : BaseGun {

	private int shootID;
	private int reloadID1;
	private int reloadID2;
	private int reloadID3;
	private int changeWeaponID;
	private int idleID;
	private GunFlare gunFlare;
	private FiringComp firingComp;
	private BulletRenderer bulletRenderer;
	private AccuracyProcessor accProcessor;
	private BulletTracing bulletTrace;

	void Awake(){
		BaseAwake ();
		reloadLen = 2.5f;
		offset = new Vector3 (-0.036f, -1.69f, -0.153f);
		showDownLen = 0.625f;
		accuracyPerShot = 20f;
		gunFlare = GetComponent<GunFlare> ();
		firingComp = GetComponent<FiringComp> ();
		bulletRenderer = GetComponent<BulletRenderer> ();
		accProcessor = GetComponent<AccuracyProcessor> ();
		bulletTrace = GetComponent<BulletTracing> ();
		firingComp.SetActionWhenFirable (OnTimeToShoot);
		firingComp.SetActionWhenOutOfBullet (OnPressReload);
	}

	void OnTimeToShoot(){
		// Reload2 is included so the Shoot animation can start from inside the shell loop.
		if (IsAnimating (shootID) || IsAnimating (idleID) || IsAnimating(reloadID2)) {
			animator.SetTrigger ("TriggerShoot");
		}
	}

	void Start(){
		base.BaseStart ();
		shootID = Animator.StringToHash ("Shoot");
		reloadID1 = Animator.StringToHash ("Reload1");
		reloadID2 = Animator.StringToHash ("Reload2");
		reloadID3 = Animator.StringToHash ("Reload3");
		changeWeaponID = Animator.StringToHash ("ChangeWeapon");
		idleID = Animator.StringToHash ("Idle");
	}

	public override void PullTrigger(){
		// With zero rounds loaded, the pull goes to FiringComp instead, so the loop is not ended
		// while the gun is empty.
		if (IsAnimating (reloadID2) && firingComp.GetRemainBullet () > 0) {
			// Shoot would cancel current reload
			animator.SetTrigger ("TriggerReload3");
		} else {
			firingComp.PullTrigger ();
		}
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

	public void OnAnimKSGReload(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.KSG_ReloadAfterShoot.ToString ());
	}

	public void OnAnimReload3Finish(){
		// Reopens the trap door that OnPressReload closed, 0.2 s after Reload3 ends.
		Invoker.invoke (delegate() {
			firingComp.SetTrapDoorOpen(true);
		}, 0.2f);
	}

	public override void OnBulletOut(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.KSG_Fire.ToString ());
		gunFlare.Render ();
		Ray aimRay = accProcessor.GetAimRay (true);
		// Recoil
		LeanTween.rotateAroundLocal (owner.gameObject, Vector3.right, -reCoil, 0f);
		LeanTween.rotateAroundLocal (owner.gameObject, Vector3.right, reCoil, (float)Configurator.Ins.GetRecoilSpeed());
		// Bullet tracing
		Dictionary<string, object> hitProperties = new Dictionary<string, object> ();
		// Stored under HitInfo.bulletForce for Trace. It is the unit aim direction scaled by 200,
		// giving a 200-unit push along the ray.
		hitProperties.Add (HitInfo.bulletForce, aimRay.direction * 200f);
		HitInfo hitInfo = bulletTrace.Trace(aimRay, maxDistance, damagePerShot, hitProperties);
		// Output bullet fx
		bulletRenderer.Render (aimRay, hitInfo);
	}

	public override void OnPressReload(){
		if ((IsAnimating (shootID) || IsAnimating (idleID)) && !firingComp.IsMaxBullet()
			&& Controller.Ins.GetUsingGunAvailableBullets () > 0) {
			firingComp.SetTrapDoorOpen (false);
			animator.SetTrigger ("TriggerReload");
		}
	}

	override protected void OnFinishedSetGunProperties(){
		firingComp.Init (fireRate, clipSize);
		accProcessor.Init (accuracyPerShot, maxAccuracy, Controller.Ins.getCanvasRect().rect.width, Controller.Ins.getCanvasRect().rect.height, Camera.main);
	}

	public void OnAnimPutBulletInFinish(){
		firingComp.Reload (1);
		SoundPlayer.Ins.playSound (Constants.ZCSound.KSG_PutBulletIn.ToString ());
		// With a clipSize of 8, going from 6 to 7 rounds loops Reload2 again, while reaching 8
		// triggers Reload3. Either trigger is set only while the animator is still in Reload2.
		if (firingComp.GetRemainBullet () < clipSize) {
			if (IsAnimating (reloadID2)) {
				animator.SetTrigger ("TriggerReload2");
			}
		} else {
			if (IsAnimating (reloadID2)) {
				animator.SetTrigger ("TriggerReload3");
			}
		}
	}
		

}
