/*
 * Hub for a level. Start creates the player's two guns from the saved slots, routes aim input into
 * rotations of the player's parent, starts the Director and begins the WalkerSpawner one frame
 * later. It also turns PlayerGetHit events into damage on the player, fills zombie HP and damage
 * from Configurator, and runs a short slow motion. The chosen map level is static, set by the
 * OnChooseLevel event, so it outlives scene rebuilds.
 */
using System;
using UnityEngine;

public class Controller : MonoBehaviour
{
	private static Controller ins;
	public static Controller Ins
	{
		get{ return ins; }
	}

	/// <summary>
	/// Defaults to 1 until an OnChooseLevel event sets it.
	/// </summary>
	private static int chooseMapLevel = 1;

	public Player player;
	public FPSAimInput aimInput;
	public RectTransform canvasRect;

	/// <summary>
	/// Registers when the game loads, so the choice is caught even while no Controller exists, such
	/// as in the menu.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void ListenChooseLevel()
	{
		EventManager.registerIfNotRegister (Constants.ZCEvent.OnChooseLevel.ToString (), (object level) => {
			chooseMapLevel = (int)level;
		});
	}

	void Awake()
	{
		ins = this.GetComponent<Controller> ();
		EventManager.registerIfNotRegister (Constants.ZCEvent.PlayerGetHit.ToString (), OnPlayerGetHit);
	}

	void OnDestroy()
	{
		// Removes the listener added in Awake so a destroyed controller is no longer called.
		EventManager.removeListener (Constants.ZCEvent.PlayerGetHit.ToString (), OnPlayerGetHit);
	}

	void Start()
	{
		player.CreateGun (PlayerSave.Ins.GetGunAtSlot (1), PlayerSave.Ins.GetGunAtSlot (2));

		Transform view = player.transform.parent;
		aimInput.init ((Vector2 angle) => {
			// angle.x turns the view sideways and angle.y tilts it, negated, around the x axis.
			view.localRotation = Quaternion.Euler (-angle.y, angle.x, 0);
		});
		aimInput.SetSensitive (PlayerSave.Ins.sensitive);

		Director.Ins.Action ();
		// the spawner reads the map's waves in its own Start
		Invoker.invokeLaterFrame (WalkerSpawner.Ins.Begin);
	}

	void OnPlayerGetHit( object data )
	{
		PlayerGetHitInfo info = data as PlayerGetHitInfo;
		bool hitArmor;
		player.TakeDamaged ((int)info.dmg, out hitArmor);
	}

	public int GetChooseMapLevel()
	{
		return chooseMapLevel;
	}

	public void SetZombieInfo( BaseZombie zombie, Constants.ZCZombie type )
	{
		Configurator.ZombieCfg cfg = Configurator.Ins.GetZombieCfg (type);
		zombie.SetInitHP (cfg.hp);
		zombie.SetDmg (cfg.dmg);
	}

	/// <summary>
	/// Returns a new object with the base stats copied, so later changes to it leave
	/// baseGunProperties untouched.
	/// </summary>
	public GunTechnicalProperties CreatePlayerGunProperties( GunConfigurator gunConfig )
	{
		GunTechnicalProperties baseProperties = gunConfig.baseGunProperties;
		GunTechnicalProperties properties = new GunTechnicalProperties ();
		properties.dmg = baseProperties.dmg;
		properties.fRate = baseProperties.fRate;
		properties.acc = baseProperties.acc;
		properties.reCoil = baseProperties.reCoil;
		properties.reloadTime = baseProperties.reloadTime;
		return properties;
	}

	public int GetUsingGunAvailableBullets()
	{
		return PlayerSave.Ins.GetGunSave (player.GetUsingGunName ()).currentBullet;
	}

	public RectTransform getCanvasRect()
	{
		return canvasRect;
	}

	public bool CanPerformSlowMo( BaseZombie zombie )
	{
		return WalkerSpawner.Ins.IsLastZombieOnMission ();
	}

	public void PerformSlowMo( BaseZombie zombie, HitInfo hitInfo, Action onDone )
	{
		// Time runs at a fifth of normal speed. onDone is called at once, before the 0.4 delay
		// restores full speed.
		Time.timeScale = 0.2f;
		SoundPlayer.Ins.playSound (Constants.ZCSound.SlowMo_1.ToString ());
		onDone ();

		Invoker.invoke (()=>
			{
				Time.timeScale = 1f;
				SoundPlayer.Ins.playSound (Constants.ZCSound.SlowMo_2.ToString ());
			}, 0.4f);
	}

	public void DrawZombieHitBlood( Vector3 position )
	{
		// The blood effect is destroyed after 1 s.
		GameObject blood = Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.Fx_BulletHitBlood.ToString ())) as GameObject;
		blood.transform.position = position;
		Destroy (blood, 1f);
	}
}
