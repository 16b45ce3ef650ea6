using UnityEngine;

/// <summary>
/// Singleton set in Awake; if several instances exist, the last one to wake wins.
/// </summary>
public class Zipline : MonoBehaviour
{
    /// <summary>
    /// Must stay 9: the curve code divides by 8 to run t from 0 to 1 across the vertices.
    /// </summary>
    private const int NumVertices = 9;

    public static Zipline Instance { get; private set; }
    // Bezier points
    public Transform LeftAnchor;
    public Transform RightAnchor;
    public Transform DropPoint;
    // Parabola generation points
    public Vector3[] RopeVertices { get; private set; }

    private LineRenderer _rope;
    public float CurveHeight = 4;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _rope = GetComponent<LineRenderer>();
        //Set zipline width
        _rope.SetWidth(.15f, .15f);
        _rope.SetVertexCount(NumVertices);
        RopeVertices = new Vector3[NumVertices];
        UpdateVertices();
    }
	
	void Update ()
	{
		UpdateVertices();
	}

    /// <summary>
    /// Update the ropes position
    /// </summary>
    private void UpdateVertices()
    {
        for(var i = 0; i < NumVertices; i++)
        {
            // Runs 0 to 1 across the vertices, so 0 is the left anchor and 1 the right.
            var t = i/8.0f;
            //Start and target position
            RopeVertices[i] = Vector3.Lerp(LeftAnchor.position, RightAnchor.position, t);
            //Bezier recalc
            RopeVertices[i] += Vector3.down * CurveHeight * Mathf.Sin(Mathf.PI * t)*Mathf.Max(0.0f, 17.3f - Vector3.Distance(LeftAnchor.position, RightAnchor.position)/2.0f);
            //Write node position
            _rope.SetPosition(i, RopeVertices[i]);
        }
    }
}
