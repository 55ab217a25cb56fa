/*
 * Shakes the object's local position by a random offset of up to amount on each axis for the given
 * seconds, then snaps back to the position held when the shake began. A shake that starts while
 * one is running keeps the earlier origin.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private float shakeTime;
	private float shakeAmount;
	private Vector3 originPos;

	public void ShakeCamera( float seconds, float amount )
	{
		if (shakeTime <= 0)
			originPos = transform.localPosition;
		shakeTime = seconds;
		shakeAmount = amount;
	}

	void Update()
	{
		if (shakeTime <= 0)
			return;

		shakeTime -= Time.deltaTime;
		Vector3 shake = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f)) * shakeAmount;
		transform.localPosition = shakeTime > 0 ? originPos + shake : originPos;
	}
}
