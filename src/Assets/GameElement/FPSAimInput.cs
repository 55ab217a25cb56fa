/*
 * Turns UI drag deltas into accumulated aim angles, wrapped into ±360 and optionally clamped, and
 * passes them to the callback set by init.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class FPSAimInput : MonoBehaviour, IDragHandler {

	public float sensitive = 1;
	public Vector2 limitAngle = new Vector2(90, 80);

	Vector2 sensitiveConst = Vector2.one;
	Vector2 absoluteAngle = Vector2.zero;

	int screenWidth;
	Action<Vector2> onDrag;

	#region IDragHandler implementation

	public void init( Action<Vector2> onDragHandler )
	{
		this.onDrag = onDragHandler;
	}

	void IDragHandler.OnDrag (PointerEventData eventData)
	{
		Vector2 vec;
		vec = new Vector2 (eventData.delta.x, eventData.delta.y);
		vec.Scale (sensitiveConst);

		absoluteAngle += vec;

		while (this.absoluteAngle.x > 360)
			this.absoluteAngle.x -= 360;

		while (this.absoluteAngle.x < -360)
			this.absoluteAngle.x += 360;

		while (this.absoluteAngle.y > 360)
			this.absoluteAngle.y -= 360;

		while (this.absoluteAngle.y < -360)
			this.absoluteAngle.y += 360;


		// A value of -1 on an axis disables its clamp; the default (90, 80) keeps x in [-90, 90]
		// and y in [-80, 80].
		if (limitAngle.x != -1)
		{
			this.absoluteAngle.x = Mathf.Clamp (absoluteAngle.x, -limitAngle.x, limitAngle.x);
		}

		if (limitAngle.y != -1)
		{
			this.absoluteAngle.y = Mathf.Clamp (absoluteAngle.y, -limitAngle.y, limitAngle.y);
		}

		if (onDrag != null)
			onDrag (this.absoluteAngle);
	}		

	#endregion

	// Use this for initialization
	void Start ()
	{
		// Sets degrees per pixel so a drag across the whole screen turns 180 × sensitive, e.g.
		// 180/1920 ≈ 0.094 on a 1920-wide screen.
		this.sensitiveConst = new Vector2 (this.sensitive * 180 / Screen.width, this.sensitive * 180 / Screen.height);
	}

	public void SetSensitive( float sensitive )
	{
		// The stored value is doubled, so SetSensitive(1) aims twice as fast as the Inspector
		// default of 1.
		this.sensitive = sensitive * 2;
		this.sensitiveConst = new Vector2 (this.sensitive * 180 / Screen.width, this.sensitive * 180 / Screen.height);
	}
}
