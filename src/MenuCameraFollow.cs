/*
 * Keeps this object r units from the main camera's parent along the camera's yaw, but moves it
 * only when the yaw leaves a window ang degrees wide; inside the window it stays put, and at
 * either edge it is dragged along and the window shifts with it.
 */
using UnityEngine;

public class MenuCameraFollow : MonoBehaviour {
	
	public float ang = 0;
	public float r = 2000f;
	private float angMax;
	private float angMin;

	void OnEnable(){
		// The window starts centered on the current yaw: with ang 60 and yaw 90, angMax is 120 and
		// angMin is 60.
		angMax = Camera.main.transform.rotation.eulerAngles.y + ang/2f;
		angMin = angMinCalc(angMax);
		Vector3 position = Camera.main.transform.parent.localPosition;
		// Sine for x and cosine for z put the point on the horizontal circle of radius r in the
		// yaw direction; yaw 0 gives +z.
		position.x = Mathf.Sin (Mathf.PI * (getY ()/180f)) * r + position.x;
		position.z = Mathf.Cos(Mathf.PI * (getY()/180f)) * r + position.z;
		this.transform.localPosition = position;
	}

	// Update is called once per frame
	void Update () {
		transform.LookAt (this.transform.localPosition - Camera.main.transform.parent.localPosition);
		if (Mathf.DeltaAngle (getY(), angMax) <= 0f) {
			angMax = getY();
			angMin = angMinCalc(angMax);
			Vector3 position = Camera.main.transform.parent.localPosition;
			position.x = Mathf.Sin (Mathf.PI * (getY ()/180f)) * r + position.x;
			position.z = Mathf.Cos(Mathf.PI * (getY()/180f)) * r + position.z;
			this.transform.localPosition = position;
		} else if (Mathf.DeltaAngle (getY(), angMin) >= 0f) {
			angMin = getY();
			angMax = angMaxCalc(angMin);
			Vector3 position = Camera.main.transform.parent.localPosition;
			position.x = Mathf.Sin (Mathf.PI * (getY ()/180f)) * r + position.x;
			position.z = Mathf.Cos(Mathf.PI * (getY()/180f)) * r + position.z;
			this.transform.localPosition = position;
		}
	}

	private float getY(){
		return Camera.main.transform.rotation.eulerAngles.y;
	}

	private float angMinCalc(float max){
		if (max >= ang) {
			return max-ang;
		}else{
			// Wraps around 0; for example max=10 and ang=30 gives 340.
			return 360f-(ang - max);
		}
	}

	private float angMaxCalc(float min){
		// Wraps past 360; for example min=350 and ang=30 gives 20.
		if (min >= 360f-ang) {
			return min+ang-360f;
		}else{
			return min+ang;
		}
	}

}
