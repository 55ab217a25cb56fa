/*
 * Abstract base for gun scripts: a subclass calls BaseAwake and BaseStart from its own Unity
 * callbacks, receives stats through SetProperties, and implements trigger, show-down and show-up;
 * FiringComp calls OnBulletOut after each shot.
 */
using UnityEngine;

public abstract class BaseGun : MonoBehaviour {

	protected Animator animator;
	protected Transform owner;
	protected float reloadLen;
	protected Vector3 offset;
	protected float showDownLen;
	protected float accuracyPerShot;
	protected float maxAccuracy;
	protected float fireRate;
	protected int clipSize;
	protected float reCoil;
	protected float damagePerShot;
	protected float maxDistance = 100f;
	/// <summary>
	/// Starts at 1 so GetAnimReloadLen returns the raw reloadLen before SetProperties runs.
	/// </summary>
	private float reloadSpeed = 1f;

	protected void BaseAwake(){
		animator = GetComponent<Animator> ();
	}

	// the gun recoils its holder
	protected void BaseStart(){
		owner = transform.parent;
	}

	public bool IsAnimating (int animID){
		// Checks animator layer 0 only; animID must be a hash of the short state name.
		return animator.GetCurrentAnimatorStateInfo (0).shortNameHash == animID;
	}

	public float GetAnimReloadLen(){
		return reloadLen / reloadSpeed;
	}

	public Vector3 GetOffset(){
		return offset;
	}

	public Transform GetBarrel(){
		return transform;
	}

	public void SetProperties(float dmg, float fRate, float acc, float reCoil, float baseReloadTime, float reloadTime, int clipSize){
		damagePerShot = dmg;
		fireRate = fRate;
		maxAccuracy = acc;
		this.reCoil = reCoil;
		// baseReloadTime 2 and reloadTime 1 give speed 2, so a 2 s reload animation reports 1 s.
		reloadSpeed = baseReloadTime / reloadTime;
		this.clipSize = clipSize;
		// Runs last so a subclass can read every field just set.
		OnFinishedSetGunProperties ();
	}

	protected virtual void OnFinishedSetGunProperties(){
	}

	public abstract void PullTrigger();

	public abstract void ReleaseTrigger();

	public abstract bool PerformShowDown();

	public abstract void PerformShowUp();

	public virtual void OnBulletOut(){
	}

	public virtual void OnPressReload(){
	}
}
