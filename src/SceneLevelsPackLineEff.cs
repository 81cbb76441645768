/*
 * Draws a line through nine scene points with a LineRenderer and scrolls the texture of a separate
 * mesh over time. Init copies the nine positions once, so later moves of those transforms do not
 * change the line. Start caches the mesh renderer, and Update needs it to shift the texture every
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class LinePoints {
    public Transform _tPoint1;
    public Transform _tPoint2;
    public Transform _tPoint3;
    public Transform _tPoint4;
    public Transform _tPoint5;
    public Transform _tPoint6;
    public Transform _tPoint7;
    public Transform _tPoint8;
    public Transform _tPoint9;
}


public class SceneLevelsPackLineEff : MonoBehaviour {


    /// <summary>
    /// The nine transforms are read in order, point 1 to point 9, to give the line's vertex order.
    /// </summary>
    public LinePoints _points;

    Vector3[] _v3LinePoints;

     public GameObject _goLine;

	MeshRenderer _renderer;
	LineRenderer _lineRenderer;

    /// <summary>
    /// The offset is time multiplied by -0.6. For example, after 10 s it is -6, so the texture
    /// slides toward negative u.
    /// </summary>
    private float _fScrollSpeed = -0.6f;

    // Use this for initialization
	void Start () {
        _renderer = _goLine.GetComponent<MeshRenderer>();
	}
    
    // Update is called once per frame
    void Update () {
        float _fOffset = Time.time * _fScrollSpeed;
        _renderer.material.SetTextureOffset ("_MainTex", new Vector2(_fOffset, 0));
	}

    public void Init() {
        initPoints();
        _lineRenderer = GetComponent<LineRenderer>();
        initLine();
    }

    private void initPoints() {
        // There are exactly nine entries, one for each LinePoints field; every field must be
        // assigned.
        _v3LinePoints = new Vector3[9];

        // These are world positions; with useWorldSpace set to false below, the renderer reads
        // them relative to this object's transform.
        _v3LinePoints[0] = _points._tPoint1.position;
        _v3LinePoints[1] = _points._tPoint2.position;
        _v3LinePoints[2] = _points._tPoint3.position;
        _v3LinePoints[3] = _points._tPoint4.position;
        _v3LinePoints[4] = _points._tPoint5.position;
        _v3LinePoints[5] = _points._tPoint6.position;
        _v3LinePoints[6] = _points._tPoint7.position;
        _v3LinePoints[7] = _points._tPoint8.position;
        _v3LinePoints[8] = _points._tPoint9.position;
    }

    private void initLine() {
        _lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        _lineRenderer.receiveShadows = false;
        // Sets both the start and end width to 0.7.
        _lineRenderer.SetWidth(0.7f, 0.7f);
        _lineRenderer.useLightProbes = false;
        // The vertex count must be set before SetPosition, because every index passed in must be
        // below it.
        _lineRenderer.SetVertexCount(_v3LinePoints.Length);
        for(int i = 0; i < _v3LinePoints.Length; i++){
            _lineRenderer.SetPosition(i, _v3LinePoints[i]);
        }
        _lineRenderer.useWorldSpace = false;

    }
}
