using UnityEngine;

/// <summary>
/// a script to display a crosshair (x) in game that follows the camera's view and interacts with UI buttons
/// </summary>
public class Crosshair3D1 : MonoBehaviour
{
    public LayerMask lm;

    public LayerMask aim;

    public Camera cameraController;

    // The last transform over which the mouse passed
    private Transform lastOver;

    // cache
    private Transform thisTransform;

    // the crosshair material
    private Material crosshairMaterial;

    public bool IsMainMenu;


    /// <summary>
    /// distance from the object the target crosshair is hovering over.
    /// add a little to make sure it appears on top of the object
    /// </summary>
    public float offsetFromObjects=-.1f;

    #region Unity events
    /// <summary>
    /// All cached referencing go here
    /// </summary>
    private void Awake()
    {
        thisTransform = transform;

        // check for camera controller
        if (cameraController == null)
        {
            Debug.LogError("ERROR: missing camera controller object on " + gameObject.name);
            // Disabling stops LateUpdate from reading the missing camera every frame.
            enabled = false;
            return;
        }

        // cache material on awake (renderer.material causes a draw call)
        crosshairMaterial = renderer.material;

        Application.targetFrameRate = 60;
    }


    void OnDestroy()
    {
        // renderer.material made a per-object copy, so it is destroyed along with this object.
        if (crosshairMaterial != null) Destroy(crosshairMaterial);
    }

    //so that OVR has always reported a new cam position.
    void LateUpdate()
    {

        Vector3 camPosition = Vector3.zero;
        Vector3 camForward = Vector3.forward;

        camForward = cameraController.transform.rotation * Vector3.forward;
        camPosition =cameraController.transform.position;

        //default crosshair enabled whilst screenfadingout
        renderer.enabled = true;
 
        //interaction and cursors
        Ray ray = new Ray(camPosition,camForward);
        RaycastHit hit;

        // If nothing on the aim layers is hit, the crosshair keeps its last position and facing.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, aim))
        {
            // offset from the object slightly
            thisTransform.position = hit.point + camForward * offsetFromObjects;
            if (IsMainMenu == false)
            {
                // Outside the main menu the crosshair is also dropped 0.4 units in world Y.
                thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y - 0.4f, thisTransform.position.z);
            }

            // always face the camera to make the orientation of the crosshair always look same from VR cameras point of view
            thisTransform.forward = camForward;

        }

        //we want a ray coming from the main camera position, lowered by a fixed offset
        if (IsMainMenu == false)
        {
            Vector3 feetpoint = new Vector3(0, 0.6f, 0);
            // Outside the main menu, clicks and hovers are tested from 0.6 units below the camera
            // along the same direction. In the main menu they use the camera ray itself.
            ray = new Ray(camPosition - feetpoint, camForward);

        }

        //trigger from rift has quit working for interaction
        if (Input.GetKeyDown(KeyCode.Mouse0) ||  Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp(KeyCode.Space))
        {
            // Clicks use the lm layers, which can differ from the aim layers that place the
            // crosshair.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, lm))
            {
                //always check if its a button
                if (hit.collider.transform.GetComponent<UISprite>()
                    || hit.collider.GetComponent<UI2DSprite>()
                    || hit.collider.GetComponent<UIButton>())
                    hit.collider.transform.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

            }
        }




        //OVRtrackerCursor
        //hoverover button
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, lm))
        {
            // Only colliders carrying an NGUI sprite or button get the message, and having no
            // receiver raises no error.
            if (hit.collider.transform.GetComponent<UISprite>()
                || hit.collider.GetComponent<UI2DSprite>()
                || hit.collider.GetComponent<UIButton>())
            {
                hit.collider.transform.SendMessage("_OnMouseHover", SendMessageOptions.DontRequireReceiver);
            }

        }














    }




    #endregion



}
