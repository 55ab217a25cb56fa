/*
 * Draws a shot line from the barrel to the hit point, or 100 units along the ray on a miss, then
 * destroys it after 0.05 seconds.
 */
using UnityEngine;

public class BulletRenderer : MonoBehaviour {

	public void Render(Ray ray, HitInfo hitInfo){
		GameObject bulletLine = Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.BulletLine.ToString ())) as GameObject;
		LineRenderer line = bulletLine.GetComponent<LineRenderer> ();
		line.SetPosition (0, GetComponent<BaseGun> ().GetBarrel ().position);
		line.SetPosition (1, hitInfo != null ? hitInfo.rayCastInfo.point : ray.GetPoint (100f));
		Destroy (bulletLine, 0.05f);
	}
}
