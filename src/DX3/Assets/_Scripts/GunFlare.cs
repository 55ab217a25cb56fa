/*
 * Spawns the gun-flare prefab at the barrel and destroys it after 0.05 seconds.
 */
using UnityEngine;

public class GunFlare : MonoBehaviour {

	public void Render(){
		GameObject flare = Instantiate (ResourceLoader.Ins.GetMiscResource (Constants.ZCResName.GunFlare.ToString ())) as GameObject;
		flare.transform.position = GetComponent<BaseGun> ().GetBarrel ().position;
		Destroy (flare, 0.05f);
	}
}
