/*
 * Each frame, moves the crosshair to where a ray from the camera rig's right-eye anchor hits the
 * aim layers, then raycasts the lm layers to send OnClick and _OnMouseHover to hit UI sprite or
 * button objects. Outside the main menu, the crosshair sits 0.4 units lower and the click and
 * hover ray starts 0.6 units below the eye, so the two rays no longer share an origin.
 */
using UnityEngine;

public class Crosshair3D : MonoBehaviour
{
	
	public LayerMask lm;
	public LayerMask aim;
	
	public float offsetFromObjects = -0.1f;
	public OVRCameraRig cameraController;
	private Transform lastOver;
	
	private Transform thisTransform;
	private Material crosshairMaterial;
	public bool IsMainMenu = false;
	
	void Awake()
	{
		thisTransform = transform;
		
		// LateUpdate reads cameraController with no null check, so without one the component
		// switches itself off here.
		if (cameraController == null)
		{
			Debug.LogError("ERROR: missing camera controller object on " + name);
			enabled = false;
			return;
		}
		
		
		crosshairMaterial = renderer.material;
		Application.targetFrameRate = 60;
	}
	
	void OnDestroy()
	{
		if (crosshairMaterial != null)
		{
			Destroy(crosshairMaterial);
		}
	}
	
	void LateUpdate()
	{
		Ray ray=new Ray();
		RaycastHit hit;
		Vector3 pos=Vector3.zero;
		Vector3 dir=Vector3.forward;
		
		dir=cameraController.rightEyeAnchor.transform.rotation*Vector3.forward;
		pos=cameraController.rightEyeAnchor.transform.position;
		
		// Cast the ray!
		renderer.enabled = true;
		ray=new Ray(pos, dir);
		
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, aim))
		{
			// offsetFromObjects defaults to -0.1, which puts the crosshair 0.1 units in front of
			// the hit surface, toward the eye.
			thisTransform.position = hit.point + (dir * offsetFromObjects);
			if(!IsMainMenu){
				thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y - 0.4f, thisTransform.position.z);
			}

			thisTransform.forward = dir;
		}
		
		if(!IsMainMenu){
			Vector3 v3Offset = new Vector3(0f,0.6f,0f);
			ray=new Ray(pos-v3Offset, dir);
		}
		
		// This is just to make playing on the stage easy.
		if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.JoystickButton0)) {
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, lm))
			{
				if (hit.collider.transform.GetComponent<UISprite>() || hit.collider.GetComponent<UI2DSprite>() || hit.collider.GetComponent<UIButton>()) {
					hit.collider.transform.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
			}
		}


		if (Physics.Raycast(ray, out hit, Mathf.Infinity, lm))
		{
			if (hit.collider.transform.GetComponent<UISprite>() || hit.collider.GetComponent<UI2DSprite>() || hit.collider.GetComponent<UIButton>()) {
				hit.collider.transform.SendMessage("_OnMouseHover", SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}
}
