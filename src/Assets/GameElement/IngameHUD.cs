/*
 * Singleton HUD whose buttons call actions that gameplay code supplies through the setters; an
 * unset action is skipped. Each frame it counts down the grenade launcher cooldown, which drives
 * the fill image and whether the launcher button can be pressed. Other methods show or hide HUD
 * parts and size the crosshair.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IngameHUD : MonoBehaviour
{
	private static IngameHUD ins;
	public static IngameHUD Ins
	{
		get{ return ins; }
	}

	public GameObject inputRightCorner, aimHUD;
	public Button btnReload, btnChangeWeapon, btnAim, btnGrenadeLauncher;
	public Image grenadeCoolDown;
	public RectTransform crossHair;

	Action onHoldDownFire, onReleaseFire, onPressReload, onPressChangeWeapon, onTouchAim, onGrenadeLaunched;
	float grenadeCoolDownTime, grenadeCoolDownMax;

	void Awake()
	{
		ins = this.GetComponent<IngameHUD> ();

		// Each listener reads the action field at click time, so an action set after Awake is
		// still used.
		btnReload.onClick.AddListener (() => Run (onPressReload));
		btnChangeWeapon.onClick.AddListener (() => Run (onPressChangeWeapon));
		btnAim.onClick.AddListener (() => Run (onTouchAim));
		btnGrenadeLauncher.onClick.AddListener (() => Run (onGrenadeLaunched));
	}

	static void Run( Action action )
	{
		if (action != null)
			action ();
	}

	// sent by the fire button when pressed and released
	public void OnHoldDownFire()
	{
		Run (onHoldDownFire);
	}

	public void OnReleaseFire()
	{
		Run (onReleaseFire);
	}

	void Update()
	{
		// Remaining time never drops below 0. The fill is remaining over max, so 2.5 of 10 gives
		// 0.25, and a max of 0 gives 0 with no division. The button turns interactable only once
		// the time reaches exactly 0, which the clamp ensures.
		grenadeCoolDownTime = Mathf.Max (0, grenadeCoolDownTime - Time.deltaTime);
		grenadeCoolDown.fillAmount = grenadeCoolDownMax > 0 ? grenadeCoolDownTime / grenadeCoolDownMax : 0;
		btnGrenadeLauncher.interactable = grenadeCoolDownTime == 0;
	}

	public void EnableInputRightCorner( bool enable )
	{
		inputRightCorner.SetActive (enable);
	}

	public void ShowAimHUD( bool show )
	{
		aimHUD.SetActive (show);
	}

	public void EnableGrenadeButton( bool enable )
	{
		btnGrenadeLauncher.gameObject.SetActive (enable);
	}

	public void EnableAnimButton( bool enable )
	{
		btnAim.gameObject.SetActive (enable);
	}

	public void SetActionWhenTouchAim( Action action )
	{
		onTouchAim = action;
	}

	public void SetActionWhenGrenadeLaunched( Action action )
	{
		onGrenadeLaunched = action;
	}

	public void CountDownGrenadeLaucher( float current, float max )
	{
		grenadeCoolDownTime = current;
		grenadeCoolDownMax = max;
	}

	public void setActionOnHoldDownFire( Action action )
	{
		onHoldDownFire = action;
	}

	public void setActionOnReleaseFire( Action action )
	{
		onReleaseFire = action;
	}

	public void setActionOnPressReload( Action action )
	{
		onPressReload = action;
	}

	public void SetActionOnPressChangeWeapon( Action action )
	{
		onPressChangeWeapon = action;
	}

	// the crosshair opens with the spread of the shots
	public void SetCrossHairPrecision( float value )
	{
		// The crosshair is kept square, value by value.
		crossHair.sizeDelta = new Vector2 (value, value);
	}
}
