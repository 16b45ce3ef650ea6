/*
 * Pairs portals. Each Blackhole shows its partner's camera view on CameraRenderTarget, and every
 * frame it places that partner camera to mirror the main camera's offset. Objects entering the
 * trigger are sent to the partner by Deliver. Deliver tags them with a BlackholeVictim, so the
 * receiving portal ignores them for one second instead of sending them back. Move eases the portal
 * toward a point, and Show, Hide and GlowPortal drive the particles through coroutines.
 */
using UnityEngine;
using System.Collections;

public class Blackhole : MonoBehaviour
{
    public Blackhole TargetBlackhole;
    public Camera Camera;
    public GameObject CameraRenderTarget;
    public ParticleSystem PortalParticles;

    Camera _cameraToUpdate;

    Vector3 _targetPos;

    void Awake()
    {
        // Cloning both the texture and the material gives each portal its own render texture,
        // which the partner camera then renders into.
        var mat = CameraRenderTarget.renderer.material;
        var tex = CameraRenderTarget.renderer.material.GetTexture("_MainTex");
        var rt = (RenderTexture)GameObject.Instantiate(tex);
        var material = (Material)GameObject.Instantiate(mat);
        material.SetTexture("_MainTex", rt);
        CameraRenderTarget.renderer.material = material;
        TargetBlackhole.Camera.targetTexture = rt;
        _cameraToUpdate = TargetBlackhole.Camera;
    }

    void Update()
    {
        if (_cameraToUpdate == null)
            return;

        if (Camera.main == null)
        {
            return;
        }

        // Vector3.zero means no pending move. The portal travels 8 units per second toward the
        // goal and clears it once within 0.1 units.
        if (_targetPos != Vector3.zero && !PauseControl.instance.gamePaused)
        {
            transform.position += (_targetPos - transform.position).normalized * Time.deltaTime * 8;
            if (Vector3.Distance(transform.position, _targetPos) < 0.1f)
            {
                _targetPos = Vector3.zero;
            }
        }

        var vector = CameraRenderTarget.transform.position - Camera.main.transform.position;
        // X and y are mirrored while z is kept. A render target offset of (2, 1, 5) from the main
        // camera puts the partner camera at (-2, -1, 5) from the partner's render target.
        var reverseVector = new Vector3(-vector.x, -vector.y, vector.z);
        _cameraToUpdate.transform.position = TargetBlackhole.CameraRenderTarget.transform.position + reverseVector;
        _cameraToUpdate.transform.LookAt(TargetBlackhole.CameraRenderTarget.transform);
        // The near plane equals the camera-to-surface distance, so anything between the partner
        // camera and its render target is clipped out of the view.
        _cameraToUpdate.nearClipPlane = vector.magnitude;
    }

    /// <summary>
    /// Climbs parents until one has an EnemyBase, returning the root when none does, so a hit on a
    /// child collider moves the whole enemy.
    /// </summary>
    GameObject GetGameObject(Collider other)
    {
        GameObject gameObj = other.gameObject;
        while (gameObj.transform.parent != null && gameObj.GetComponent<EnemyBase>() == null)
        {
            gameObj = gameObj.transform.parent.gameObject;
        }
        return gameObj;
    }

    void OnTriggerEnter(Collider other)
    {
        var gameObj = GetGameObject(other);

        if (gameObj.GetComponent<Crate>() != null || gameObj.GetComponent<EvilMage>() != null || gameObj.GetComponent<WhelpEnemy>() != null)
        {
            return;
        }

        var victim = gameObj.GetComponent<BlackholeVictim>();
        // Deliver stamps the receiving portal's id, so an object that just arrived here is not
        // sent back within one second.
        if (victim != null && victim.DelivererId == gameObject.GetInstanceID() && Time.time - victim.TimeOfDelivery < 1)
        {
            return;
        }

        TargetBlackhole.Deliver(gameObj, gameObj.transform.position - transform.position);

        GlowPortal();
    }

    public void GlowPortal()
    {
        // Emission is off while hidden or hiding, so a glow request then does nothing and cannot
        // stop the HideCrt coroutine.
        if (!PortalParticles.enableEmission)
            return;

        StopAllCoroutines();
        StartCoroutine(GlowPortalRoutine());
    }

    public void Hide()
    {
        StopAllCoroutines();
        StartCoroutine(HideCrt());
    }

    public void Show()
    {
        PortalParticles.enableEmission = false;
        gameObject.SetActive(true);
        PortalParticles.enableEmission = true;
    }

    IEnumerator HideCrt()
    {
        PortalParticles.enableEmission = false;
        // Particles stop first and the object is deactivated two seconds later.
        yield return StartCoroutine(Clk.WaitSeconds(2f));
        gameObject.SetActive(false);
    }

    IEnumerator GlowPortalRoutine()
    {
        var startTime = Time.time;
        while (Time.time - startTime < 2f)
        {
            // spot runs from 0 to 1 over two seconds. At one second it is 0.5, giving playback
            // speed 0.75 and a mid grey start colour.
            var spot = (Time.time - startTime) / 2f;
            PortalParticles.playbackSpeed = 0.5f + spot / 2f;
            PortalParticles.startColor = new Color(spot, spot, spot);
            yield return null;
        }
        PortalParticles.playbackSpeed = 1f;
        PortalParticles.startColor = Color.white;
    }

    void OnTriggerExit(Collider other)
    {

    }

    void Deliver(GameObject o, Vector3 offset)
    {
        // The entry offset is mirrored on x only, so an object 1 unit right of the entry portal
        // appears 1 unit left of this one.
        o.transform.position = transform.position + new Vector3(-offset.x, offset.y, offset.z);
        var body = o.rigidbody;
        if (body != null)
        {
            // Vertical speed grows by a fifth and the z component of velocity is reversed.
            body.velocity = new Vector3(body.velocity.x, body.velocity.y * 1.2f, -body.velocity.z);
        }
        var victim = o.GetComponent<BlackholeVictim>() ?? o.AddComponent<BlackholeVictim>();
        victim.DelivererId = gameObject.GetInstanceID();
        victim.TimeOfDelivery = Time.time;

        GlowPortal();
    }

    public void Move(Vector3 position)
    {
        _targetPos = position;
    }
}

/// <summary>
/// Marker kept on delivered objects: the instance id of the delivering portal and the Time.time of
/// delivery.
/// </summary>
public class BlackholeVictim : MonoBehaviour
{
    public int DelivererId;
    public float TimeOfDelivery;
}
