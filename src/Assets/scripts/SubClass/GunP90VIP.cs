/*
 * Drives a P90 VIP gun with an aiming laser. FiringComp decides when a shot or reload is due and
 * calls back into OnTimeToShoot and OnPressReload. Animator triggers then play the motion, and
 * OnBulletOut fires a traced shot with recoil through AccuracyProcessor, BulletTracing and
 * BulletRenderer. The laser is refreshed in Update and hidden during grenade throws and weapon
 * changes. When it comes back, the gun first checks that it is still the one in use.
 */
using UnityEngine;

public class GunP90VIP : BaseGun
{
    public LineRenderer laserRenderer;
    public Transform laserSource;
    
    int shootID, reloadID, changeWeaponID, idleID;
    GunFlare gunFlare;
    FiringComp firingComp;
    BulletRenderer bulletRenderer;
    AccuracyProcessor accProcessor;
    BulletTracing bulletTrace;

    void Awake()
    {
        BaseAwake();
        // Reload length, hand offset and show-down length are this gun's own tuning, set after
        // BaseAwake.
        reloadLen = 2.292f;
        offset = new Vector3(0.083f, -1.534f, 0.225f);
        showDownLen = 0.625f;

        accuracyPerShot = 10f;

        gunFlare = GetComponent<GunFlare>();
        firingComp = GetComponent<FiringComp>();
        bulletRenderer = GetComponent<BulletRenderer>();
        accProcessor = GetComponent<AccuracyProcessor>();
        bulletTrace = GetComponent<BulletTracing>();
        firingComp.SetActionWhenFirable(OnTimeToShoot);
        // An empty clip starts the same reload path as the reload button, with its state checks.
        firingComp.SetActionWhenOutOfBullet(() => OnPressReload()); 
    }

    void OnTimeToShoot()
    {
        // A shot only triggers from the Shoot or Idle states, so firing cannot cut into a reload
        // or a weapon change.
        if (IsAnimating(shootID) || IsAnimating(idleID))
        {
            animator.SetTrigger("TriggerShoot");
        }
    }

    protected override void OnFinishedSetGunProperties()
    {
        firingComp.Init(fireRate, clipSize);
        // Needs the gun properties set first and the canvas size in pixels, so that aim rays can
        // be taken from the screen.
        accProcessor.Init(accuracyPerShot, maxAccuracy, Controller.Ins.getCanvasRect().rect.width, Controller.Ins.getCanvasRect().rect.height, Camera.main);
    }

    void Start()
    {
        BaseStart();
        // These hashes are zero until Start runs, so IsAnimating checks before then compare
        // against zero.
        shootID = Animator.StringToHash("Shoot");
        reloadID = Animator.StringToHash("Reload");
        changeWeaponID = Animator.StringToHash("ChangeWeapon");
        idleID = Animator.StringToHash("Idle");

        EventManager.registerIfNotRegister(Constants.ZCEvent.ThrowGrenade.ToString(), OnThrowGrenade);
    }

    void OnDestroy()
    {
        EventManager.removeListener(Constants.ZCEvent.ThrowGrenade.ToString(), OnThrowGrenade);
    }

    void OnThrowGrenade(object obj)
    {
        if(laserRenderer.gameObject.activeSelf)
        {
            laserRenderer.gameObject.SetActive(false);
            // The laser comes back after 2 seconds only if the player has not switched to another
            // gun in the meantime.
            Invoker.invoke(()=>{
                if (Controller.Ins.player.GetUsingGun() == this)
                    laserRenderer.gameObject.SetActive(true);}, 2f);
        }
    }

    public override void PullTrigger()
    {
        firingComp.PullTrigger();
    }

    public override void ReleaseTrigger()
    {
        firingComp.ReleaseTrigger();

        if (IsAnimating(shootID) || IsAnimating(idleID))
        {
            // Sends the animator back to idle, but only from the Shoot or Idle states.
            animator.SetTrigger("TriggerIdle");
        }
    }

    public override bool PerformShowDown()
    {
        // Returns false and leaves the gun as it is while any other animation, such as a shot or
        // reload, is playing.
        if (!IsAnimating(idleID))
        {
            return false;
        }
        animator.SetTrigger("TriggerChangeWeapon");
        laserRenderer.gameObject.SetActive(false);
        return true;
    }

    public override void PerformShowUp()
    {
        animator.SetTrigger("TriggerShowWeapon");
        // The laser waits 1 second for the show animation and is skipped if the gun was swapped
        // out again.
        Invoker.invoke(()=>
        {
            if (Controller.Ins.player.GetUsingGun() == this)
                laserRenderer.gameObject.SetActive(true);
        }, 1f);
    }

    public override void OnBulletOut()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.P90_Fire.ToString(), false, false);
        gunFlare.Render();
        // Unlike the laser in Update, this call passes true to GetAimRay.
        Ray ray = accProcessor.GetAimRay(true);

        // Recoil is an instant kick by -reCoil, then a 0.075-second tween back by +reCoil, which
        // leaves the owner's net rotation unchanged.
        LeanTween.rotateAroundLocal(owner.gameObject, Vector3.right, -reCoil, 0f);
        LeanTween.rotateAroundLocal(owner.gameObject, Vector3.right, reCoil, 0.075f);

        HitInfo hit = bulletTrace.Trace(ray, maxDistance, damagePerShot);
        bulletRenderer.Render(ray, hit);
    }

    public override void OnPressReload()
    {
        if (IsAnimating(shootID) || IsAnimating(idleID))
        {
            // Reloads only when the clip is not full and the player still has reserve ammo for the
            // gun in use.
            if (!firingComp.IsMaxBullet() && Controller.Ins.GetUsingGunAvailableBullets() > 0)
            {
                // The trap door is closed for the whole reload and reopened just before Reload
                // refills the clip.
                firingComp.SetTrapDoorOpen(false);
                animator.SetTrigger("TriggerReload");
                Invoker.invoke(() =>
                {
                    firingComp.SetTrapDoorOpen(true);
                    firingComp.Reload();
                }, GetAnimReloadLen() + 0.2f); // wait until anim ended, then perform update
            }
        }
    }

    public void OnAnimReloadClipOut()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.P90_ClipOut.ToString(), false, false);
    }

    public void OnAnimReloadClipIn()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.P90_ClipIn.ToString(), false, false);
    }

    public void OnAnimReloadDeploy()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.P90_Deploy.ToString(), false, false);
    }

    float aimElapse = 0f;
    void Update()
    {
        // The laser is recomputed every 0.05 seconds instead of every frame. Its end point is 5
        // units along the current aim ray.
        aimElapse += Time.deltaTime;
        if(aimElapse >= 0.05f)
        {
            aimElapse = 0f; 
            laserRenderer.SetPosition(0, laserSource.transform.position);
            Ray ray = accProcessor.GetAimRay(false);
            laserRenderer.SetPosition(1, ray.origin + ray.direction * 5);
        }
    }
}
