/*
 * Fires automatically while the trigger is held and the trap door is open. Init sets the interval
 * as 1 / fireRate and fills the clip; each Update then spends one bullet per interval, calling the
 * firable action and BaseGun.OnBulletOut, and calls the out-of-bullet action once the clip is
 * empty. Both actions must be set before the first shot.
 */
using System;
using UnityEngine;

public class FiringComp : MonoBehaviour {

	private float fireInterval;
	private int clipSize;
	private int remainBullet;
	private float coolDown;
	private bool isPullingTrigger;
	private bool isTrapDoorOpen = true;
	private Action actionWhenFirable;
	private Action actionWhenOutOfBullet;

	public void Init(float fireRate, int clipSize){
		fireInterval = 1f / fireRate;
		this.clipSize = clipSize;
		remainBullet = clipSize;
	}

	public void SetActionWhenFirable(Action action){
		actionWhenFirable = action;
	}

	public void SetActionWhenOutOfBullet(Action action){
		actionWhenOutOfBullet = action;
	}

	public void PullTrigger(){
		isPullingTrigger = true;
	}

	public void ReleaseTrigger(){
		isPullingTrigger = false;
	}

	public void SetTrapDoorOpen(bool open){
		isTrapDoorOpen = open;
	}

	public void Reload(){
		remainBullet = clipSize;
	}

	public void Reload(int bullets){
		remainBullet = Mathf.Min (clipSize, remainBullet + bullets);
	}

	public bool IsMaxBullet(){
		return remainBullet == clipSize;
	}

	public int GetRemainBullet(){
		return remainBullet;
	}

	void Update(){
		coolDown -= Time.deltaTime;
		if (!isPullingTrigger || !isTrapDoorOpen) {
			// Clamping at zero while idle lets the first shot fire in the frame the trigger is
			// pulled.
			coolDown = Mathf.Max (coolDown, 0f);
			return;
		}
		if (coolDown > 0) {
			return;
		}
		// Adding instead of resetting keeps the rate: fireRate 10 gives 0.1 s, and overshoot from
		// a long frame shortens the next wait.
		coolDown += fireInterval;
		if (remainBullet > 0) {
			remainBullet--;
			actionWhenFirable ();
			GetComponent<BaseGun> ().OnBulletOut ();
		}
		// While held on an empty clip this repeats every interval, not just once.
		if (remainBullet == 0) {
			actionWhenOutOfBullet ();
		}
	}
}
