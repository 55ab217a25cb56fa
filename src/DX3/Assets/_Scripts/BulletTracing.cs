/*
 * Casts the shot ray against all layers but player; on a hit it builds a HitInfo, fires it as the
 * GunHit event and returns it, otherwise returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletTracing : MonoBehaviour {

	public HitInfo Trace(Ray ray, float maxDistance, float damage){
		return Trace (ray, maxDistance, damage, null);
	}

	public HitInfo Trace(Ray ray, float maxDistance, float damage, Dictionary<string, object> tagData){
		RaycastHit rayCastHit;
		if (!Physics.Raycast (ray, out rayCastHit, maxDistance, ~LayerMask.GetMask ("player"))) {
			return null;
		}
		HitInfo hitInfo = new HitInfo ();
		hitInfo.rayCastInfo = rayCastHit;
		hitInfo.damage = damage;
		hitInfo.tagData = tagData;
		EventManager.fire (Constants.ZCEvent.GunHit.ToString (), hitInfo);
		return hitInfo;
	}
}
