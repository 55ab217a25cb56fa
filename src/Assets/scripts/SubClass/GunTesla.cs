/*
 * Runs a Tesla beam weapon that fires continuously while the trigger is held, from the PullTrigger
 * and ReleaseTrigger overrides or the F key. Each Update it drains a shared energy pool by the
 * frame time. While energy lasts, it casts a ray from the screen centre, damages a zombie on the
 * dynamic_object layer and draws the beam line. BaseZombie lookups are cached per root object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunTesla : BaseGun
{
    public LineRenderer teslaLine;
    public Transform overrideBarrel;
    /// <summary>
    /// Energy is measured in seconds of held fire. It starts at 5 and only ever goes down within
    /// this class.
    /// </summary>
    float bulletEnergy = 5f;
    bool isPullingTrigger;
    int collideLayer, layerDynamicObj;

    Dictionary<GameObject, BaseZombie> dicGOBaseZombie = new Dictionary<GameObject, BaseZombie>();

    void Awake()
    {
        BaseAwake();
        reloadLen = 2.5f;
        offset = new Vector3(0.03f, -1.56f, 0);
        // No animation runs on the way out, so the gun reports success at once.
        showDownLen = 0.625f;
    }

    // Use this for initialization
    void Start ()
    {
        BaseStart();
        // The inverted mask lets the raycast hit every layer except "player", so the beam never
        // stops on the shooter.
        collideLayer = ~LayerMask.GetMask("player");
        layerDynamicObj = LayerMask.NameToLayer("dynamic_object");
    }

    public override void PullTrigger()
    {
        isPullingTrigger = true;
    }

    public override void ReleaseTrigger()
    {
        isPullingTrigger = false;
    }

    public override bool PerformShowDown()
    {
        return true;
    }

    public override void PerformShowUp()
    {
        animator.SetTrigger("TriggerShowWeapon");
    }

    public void OnAnimReloadClipOut()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.M4A1_ReloadClipOut.ToString(), false, false);
    }

    public void OnAnimReloadClipIn()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.M4A1_ReloadClipIn.ToString(), false, false);
    }

    public void OnAnimReloadDeploy()
    {
        SoundPlayer.Ins.playSound(Constants.ZCSound.M4A1_ReloadDeploy.ToString(), false, false);
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.F))
        {
            PullTrigger();
        }
        if (Input.GetKeyUp(KeyCode.F))
        {
            ReleaseTrigger();
        }

        bool firing = false;
        if (isPullingTrigger)
        {
            bulletEnergy -= Time.deltaTime;
            // Clamped at zero. Once it reaches zero, firing stays false and the line is hidden.
            bulletEnergy = Mathf.Max(0, bulletEnergy);

            if (bulletEnergy > 0)
            {
                firing = true;
                teslaLine.gameObject.SetActive(true);

                // The beam aims through the exact centre of the screen, not from the barrel.
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(Camera.main.pixelWidth * 0.5f, Camera.main.pixelHeight * 0.5f, 0f));

                RaycastHit hit = new RaycastHit();
                // The raycast reaches up to 100 units. With no hit, collider stays null and no
                // damage is dealt.
                Physics.Raycast(ray, out hit, 100, collideLayer);

                if (hit.collider != null && hit.collider.gameObject.layer == layerDynamicObj)
                {
                    // Damage goes to the BaseZombie on the root of the hit collider. It is 50 per
                    // frame while the beam stays on target.
                    BaseZombie bz = GetBaseZombieFrom(hit.collider.transform.root.gameObject);
                    bz.OnHitByTesla(50f);
                }

                // The line is drawn from the barrel to a fixed point 5 units along the aim ray,
                // whatever the raycast hit.
                Vector3 pos =ray.origin + ray.direction * 5;
                teslaLine.SetPosition(1, pos);
                teslaLine.SetPosition(0, overrideBarrel.position);
            }
        }
        
        if (!firing)
        {
            teslaLine.gameObject.SetActive(false);
        }
    }

    BaseZombie GetBaseZombieFrom(GameObject gameObject)
    {
        // Results of GetComponent are stored per root GameObject, so later frames skip the
        // component lookup.
        if(dicGOBaseZombie.ContainsKey(gameObject))
        {
            return dicGOBaseZombie[gameObject];
        }
        BaseZombie bz = gameObject.GetComponent<BaseZombie>();
        dicGOBaseZombie.Add(gameObject, bz);
        return bz;
    }
}
