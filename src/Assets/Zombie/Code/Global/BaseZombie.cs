using UnityEngine;
using UnityEngine.AI;

public class BaseZombie : MonoBehaviour {
	protected Rigidbody[] rids;
	protected Animator animator;
	protected NavMeshAgent agent;

	protected float hp = 100;
	protected float initHP = 100;
	protected float dmg = 10;

	protected void BaseStart () {
		rids = GetComponentsInChildren<Rigidbody> ();
		animator = GetComponent<Animator> ();
		agent = GetComponent<NavMeshAgent> ();
	}

	private void EnableRagDoll (Rigidbody[] rids, bool enable){
		foreach (Rigidbody rid in rids) {
			rid.isKinematic = !enable;
		}
		animator.enabled = !enable;
		agent.enabled = !enable;
	}

	protected void SubstractHP (float dmg){
		hp -= dmg;
		if (hp < 0) {
			hp = 0;
		}
	}

	public void init(int hp){
		this.hp = hp;
		this.initHP = hp;
	}

	protected bool IsDead(){
		return hp == 0;
	}

	protected float GetHPRatio(){
		return hp / initHP;
	}

	protected void OnDead(){
		Invoker.invoke (()=>{
			Destroy(gameObject);
		}, Configurator.Ins.GetDestroyBodySec(), null);
		EventManager.fire (Constants.ZCEvent.ZombieDie.ToString (), null, false);
	}

	public void ApplyExplosion (Vector3 explosionPoint, float maxForce){ 
		if (IsDead ()) {
			return;
		}

		Rigidbody rid = GetRidBodyToAddForce (rids);
		float maxDistance = 5f*5f;
		float sqrMagnitude;
		sqrMagnitude = Mathf.Min(((rid.transform.position - explosionPoint).sqrMagnitude), maxDistance);
		float force = Mathf.Lerp (2, maxForce, 1 - (sqrMagnitude / maxDistance));
		SubstractHP (hp);
		EnableRagDoll (rids, true);
		rid.AddForce ((rid.transform.position - explosionPoint).normalized * force, ForceMode.VelocityChange);
		OnDead ();
	}

	protected bool ApplyHitForceToBody(HitInfo hitInfo, Rigidbody[] rids, System.Action actionApplyRagdoll){
		if (hitInfo.tagData != null && hitInfo.tagData.ContainsKey (HitInfo.bulletForce)) {
			if (actionApplyRagdoll != null) {
				actionApplyRagdoll ();
			}
			Vector3 bulletForce = (Vector3)hitInfo.tagData [HitInfo.bulletForce];
			Rigidbody rightTargetRid = GetRidBodyToAddForce (rids);
			rightTargetRid.AddForce (bulletForce, ForceMode.Impulse);
			return true;
		}
		return false;
	}

	protected virtual Rigidbody GetRidBodyToAddForce (Rigidbody[] rids){
		foreach(Rigidbody rid in rids){
			if (rid.gameObject.name == "Hip" || rid.gameObject.name == "ZC_Pelvis") {
				return rid;
			}
		}
		return null;
	}
	private float accumHPLost;
	private bool isAccumHPLost = false;
	private float teslaDmgPerSec;
	internal void OnHitByTesla (float dmgPerSec){
		if (IsDead ()) {
			return;
		}
		teslaDmgPerSec = dmgPerSec;
		isAccumHPLost = true;
		PerformAnimIdle ();
		Invoke ("ResumeAction", 1);
		Debug.Log ("hitByTesla : ");
	}

	protected virtual void PerformAnimIdle (){
		animator.SetTrigger ("Idle");
	}
	protected virtual void ResumeAction(){
		
	}
	public virtual void SetTargetAndMove (Transform destination, Transform player){
		
	}
	public float GetCurrentHP(){
		return hp;
	}
	protected bool IsReachedDestination (NavMeshAgent agent)
	{
		if (this == null) {
			return false;
		}
		if (!agent.isActiveAndEnabled) {
			return false;
		}
			
		if (!agent.pathPending)
		{
			if (agent.remainingDistance <= agent.stoppingDistance)
			{
				if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
				{
					return true;
				}
			}
		}
		return false;
	}
	public void SetInitHP (float hp){
		initHP = hp;
		this.hp = hp;
	}
	public void SetDmg (float dmg) {
		this.dmg = dmg;
	}
	
	public float GetDmg (){
		return dmg;
	}
	public bool IsAnimating (int animID)
	{
		if (animator.GetCurrentAnimatorStateInfo (0).shortNameHash == animID) {
			return true;
		}
		return false;
	}
	protected virtual void Update(){
		if (isAccumHPLost) {
			accumHPLost += teslaDmgPerSec * Time.deltaTime;
			if (accumHPLost >= 1) {
				int totalHPLost = (int)accumHPLost;
				accumHPLost -= totalHPLost;
				SubstractHP (totalHPLost);
				if (IsDead ()) {
					CancelInvoke ("ResumeAction");
					EventManager.fire (Constants.ZCEvent.ZombieDie.ToString (), null, false);
					Destroy (gameObject);
				}
			}
			isAccumHPLost = false;
		}
	}
}
