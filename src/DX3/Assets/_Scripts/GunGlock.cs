/*
 * Runs the pistol. Awake tunes it, gathers sibling components and wires FiringComp so that a
 * firable moment triggers the Shoot animation from Shoot or Idle, and an empty clip calls
 * OnPressReload directly. Start hashes the Idle and Shoot states that gate the animator triggers.
 * A reload closes FiringComp's trap door and plays the animation, then reopens the door and
 * refills after the reload length plus 0.2 s.
 */
using UnityEngine;
public class GunGlock : BaseGun {
	private FiringComp firingComp;
	private GunFlare gunFlare;
	private BulletRenderer bulletRenderer;
	private AccuracyProcessor accProcessor;
	private BulletTracing bulletTrace;

	private int idleID;
	private int shootID;

	public override void PullTrigger(){
		firingComp.PullTrigger ();
	}

	public override void ReleaseTrigger(){
		firingComp.ReleaseTrigger ();
		// Returns the animator to Idle on release only when it is already in Shoot or Idle,
		// leaving reloads and weapon switches alone.
		if (IsAnimating (shootID) || IsAnimating(idleID)) {
			animator.SetTrigger ("TriggerIdle");
		}
	}

	void Awake(){
		BaseAwake ();
		offset = new Vector3 (-0.086f, -1.5f, -0.024f);
		reloadLen = 2.292f;
		showDownLen = 0.625f;
		accuracyPerShot = 20f;
		gunFlare = GetComponent<GunFlare> ();
		firingComp = GetComponent<FiringComp> ();
		bulletRenderer = GetComponent<BulletRenderer> ();
		accProcessor = GetComponent<AccuracyProcessor> ();
		bulletTrace = GetComponent<BulletTracing> ();
		firingComp.SetActionWhenFirable (delegate() {
			if(IsAnimating(shootID) || IsAnimating(idleID))
			animator.SetTrigger("TriggerShoot");
		});
		firingComp.SetActionWhenOutOfBullet (OnPressReload);

	}

	override protected void OnFinishedSetGunProperties(){
		// Depends on firingComp and accProcessor having been fetched in Awake. The aim processor
		// also receives the canvas width and height and the main camera.
		firingComp.Init (fireRate, clipSize);
		accProcessor.Init (accuracyPerShot, maxAccuracy, Controller.Ins.getCanvasRect().rect.width, Controller.Ins.getCanvasRect().rect.height , Camera.main);
	}

	void Start(){
		BaseStart ();
		idleID = Animator.StringToHash ("Idle");
		shootID = Animator.StringToHash ("Shoot");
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

	public override void OnPressReload(){
		//no ability to reload
		if (Controller.Ins.GetUsingGunAvailableBullets () == 0) {
			return;
		}
		if ((IsAnimating (shootID) || IsAnimating (idleID)) && !firingComp.IsMaxBullet ()) {
			firingComp.SetTrapDoorOpen (false);
			animator.SetTrigger ("TriggerReload");
			Invoker.invoke (delegate() {
				firingComp.SetTrapDoorOpen (true);
				firingComp.Reload ();
			}, GetAnimReloadLen () + 0.2f);
		}
	}

	public override void OnBulletOut(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.Glock_Fire.ToString ());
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

	public void OnAnimReloadClipIn(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.Glock_ReloadClipIn.ToString ());
	}

	public void OnAnimReloadClipOut(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.Glock_ReloadClipOut.ToString ());
	}

	public void OnAnimReloadDeploy(){
		SoundPlayer.Ins.playSound (Constants.ZCSound.Glock_ReloadDeploy.ToString ());
	}
		
}
