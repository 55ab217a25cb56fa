/*
 * A zombie that walks to a destination, stops 3 units short, faces the player, then starts its
 * attack animation after a random 1–2 second wait. An animation event at the end of the attack
 * kills it and hits the player for 30. If it is shot in a "vulnerableSpot" collider first, its
 * death may run through a slow-motion sequence. Without slow motion it dies immediately and hits
 * the player for 10 if within 5 units. Death hides the upper body, switches to ragdoll physics and
 * spawns an explosion effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Boomer : BaseZombie
{
    public Transform                upper;
    public Transform                lower;

    private bool                    reachedDestination;
    private List<Collider>          colids;
    private Transform               targetDestination;
    private Transform               targetPlayer;

    private float                   minWaitTimeBeforeExplose = 1.0f;
    private float                   maxWaitTimeBeforeExplose = 2f;
    private float                   aoe = 5f;
    private float                   stopingDst = 3f;



    // Use this for initialization
    void Awake()
    {
        rids = GetComponentsInChildren<Rigidbody>();
        // Used to check whether a global gun hit belongs to this zombie.
        colids = new List<Collider>(GetComponentsInChildren<Collider>());
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        agent.stoppingDistance = stopingDst;
    }

    void Start()
    {
        BaseStart();
        // Rigidbodies stay kinematic while the animator and agent drive the body, until death.
        EnableRagDoll(rids, false);
        registerAllEvents();
    }

    public override void SetTargetAndMove(Transform destination, Transform player)
    {
        targetDestination = destination;
        targetPlayer = player;

        agent.destination = targetDestination.position;
        animator.SetTrigger("Move");
    }

    private void registerAllEvents()
    {
        // GunHit fires for every zombie, so each handler filters by its own colliders.
        EventManager.registerIfNotRegister(Constants.ZCEvent.GunHit.ToString(), (data) => {
            if (IsDead()) return;
            HitInfo hitInfo = data as HitInfo;
            RaycastHit rayCastHit = hitInfo.rayCastInfo;

            if (!colids.Contains(rayCastHit.collider)) return;
            // When slow motion will play, the blood is drawn inside its callback instead of here.
            if (!Controller.Ins.CanPerformSlowMo(this))
            {
                Controller.Ins.DrawZombieHitBlood(rayCastHit.point);
            }
            // Only vulnerable-spot colliders do damage, scaled by the head multiplier. Other hits
            // only draw blood.
            if (rayCastHit.collider.name.Contains("vulnerableSpot"))
            {
                float multBaseOnLimb = Configurator.Ins.GetDmgMultBaseOnLimp(Constants.HitLimp.Head, this);
                float dmg = multBaseOnLimb * hitInfo.damage;
                SubstractHP(dmg);
            }

            if (IsDead()) //call this. we should sure the State of Boomer was Dead.
            {
                if (Controller.Ins.CanPerformSlowMo(this))
                {
                    Controller.Ins.PerformSlowMo(this, hitInfo, ()=> {
                        Controller.Ins.DrawZombieHitBlood(rayCastHit.point);
                        BoomerDead();
                    });
                }
                else
                {
                    BoomerDead();
                    // The 10 damage applies only on this non-slow-motion path, and only when the
                    // player is within the 5-unit radius.
                    if (Vector3.Distance(targetPlayer.position, transform.position) <= aoe)
                    {
                        EventManager.fire(Constants.ZCEvent.PlayerGetHit.ToString(), CreatePlayerGetHitInfo(10));
                    }
                }
                // Runs right away on both branches, so the hit force is applied even while slow
                // motion is still pending.
                ApplyHitForceToBody(hitInfo, rids, null);
            }
        });
    }

    /// <summary>
    /// Spawns the explosion effect slightly above the upper body and removes it after a delay of 2.
    /// </summary>
    private void BoomerDead()
    {
        OnDead();
        upper.gameObject.SetActive(false);
        EnableRagDoll(rids, true);
        GameObject particle = Instantiate(ResourceLoader.Ins.Load<UnityEngine.Object>("Fx/fx_boomer_explosion")) as GameObject;
        Vector3 particlePos = upper.transform.position;
        particlePos.y += 1.167f;
        particle.transform.position = particlePos;

        Invoker.invoke(()=> {
            Destroy(particle);
        }, 2);
    }

    /// <summary>
    /// Called by an animation event. The sound always plays. The IsDead check stops a zombie that
    /// was already shot dead from exploding again.
    /// </summary>
    public void OnAnimExploseEnd()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.Boomer_Die.ToString());
        if (IsDead())
        {
            return;
        }
        // Removing all remaining HP puts it in the dead state before BoomerDead runs.
        SubstractHP(GetCurrentHP());
        BoomerDead();
        EventManager.fire(Constants.ZCEvent.PlayerGetHit.ToString(), CreatePlayerGetHitInfo(30));
    }
	
    private PlayerGetHitInfo CreatePlayerGetHitInfo(float dmg)
    {
        PlayerGetHitInfo playerGetHitInfo = new PlayerGetHitInfo();
        playerGetHitInfo.zombie = Constants.ZCZombie.Boomer;
        playerGetHitInfo.dmg = dmg;
        return playerGetHitInfo;
    }

    /// <summary>
    /// enable = true makes the rigidbodies physical and turns off the animator and the agent, so
    /// they stop overriding the ragdoll.
    /// </summary>
    private void EnableRagDoll(Rigidbody[] rids, bool enable)
    {
        foreach (Rigidbody rid in rids)
        {
            rid.isKinematic = !enable;
        }
        animator.enabled = !enable;
        agent.enabled = !enable;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
        // The flag latches once, so OnReachedDestination runs a single time.
        if (!reachedDestination)
        {
            reachedDestination = IsReachedDestination(agent);
            if (reachedDestination)
            {
                OnReachedDestination();
            }
        }
    }

    private void OnReachedDestination()
    {
        transform.LookAt(targetPlayer);
        animator.SetTrigger("Idle");
        Invoker.invoke(()=> {
            animator.SetTrigger("Attack");
        }, UnityEngine.Random.Range(minWaitTimeBeforeExplose, maxWaitTimeBeforeExplose));
    }

    void OnAnimatorMove()
    {
        // Makes the agent's speed follow the animation's root motion. Example: 0.05 units moved in
        // a 0.02 s frame gives a speed of 2.5.
        agent.speed = (animator.deltaPosition / Time.deltaTime).magnitude;
    }
}
