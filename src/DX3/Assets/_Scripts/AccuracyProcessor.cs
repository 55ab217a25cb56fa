using UnityEngine;

// spread of the shots on the canvas: it grows by each shot up to the max, and recovers over a second
public class AccuracyProcessor : MonoBehaviour {

	private float accuracyPerShot;
	private float maxAccuracy;
	private float canvasWidth;
	private float canvasHeight;
	private Camera cam;
	private float value;

	public void Init(float perShot, float max, float canvasWidth, float canvasHeight, Camera cam){
		accuracyPerShot = perShot;
		maxAccuracy = max;
		this.canvasWidth = canvasWidth;
		this.canvasHeight = canvasHeight;
		this.cam = cam;
	}

	public Ray GetAimRay(bool withSpread){
		Vector3 screenPoint = new Vector3 (cam.pixelWidth * 0.5f, cam.pixelHeight * 0.5f, 0f);
		if (withSpread) {
			screenPoint.x += Random.Range (-value, value) * cam.pixelWidth / canvasWidth;
			screenPoint.y += Random.Range (-value, value) * cam.pixelHeight / canvasHeight;
			value = Mathf.Min (value + accuracyPerShot, maxAccuracy);
		}
		return cam.ScreenPointToRay (screenPoint);
	}

	public float GetValue(){
		return value;
	}

	void Update(){
		value = Mathf.Max (0f, value - maxAccuracy * Time.deltaTime);
	}
}
