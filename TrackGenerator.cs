/*
 * Builds an endless, descending bobsled-style track as a procedural mesh. Start fills a 25-point
 * cross-section profile and calls ResetTrack. ResetTrack seeds a short straight run of control
 * points, appends random straight and curved portions, and rebuilds the mesh and collider. Every
 * portion added rebuilds the Bezier path and re-samples it into points, because the next portion
 * reads its heading from the last two sampled points. While playing, generateNextTrack trims the
 * older control points, extends the track from the last thirteen, and marks it so that the next
 * ResetTrack does a full regeneration.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackGenerator : MonoBehaviour
{

    ///////////////////////////////////////////////////////
    ///
    ///  Track Creation parameters component 1
    /// 
    //////////////////////////////////////////////////////

    public float width; // width of track assuming the y vector is flat
    public float height; // height of track assuming the x vector is flat
    public float railheight;
    public float railwidth;


    ///////////////////////////////////////////////////////
    ///
    ///  Track Creation parameters component 2
    /// 
    //////////////////////////////////////////////////////

    public int n; // the number of leading sections to the track (the extra one being made at hte end to make continous) 
                  // these sections will be made from the points

    public Vector3[] points;
    /// <summary>
    /// Bezier control points for the whole track. Each Add* method appends exactly three of them,
    /// so the count grows in steps of three after the seven seed points.
    /// </summary>
    public List<Vector3> controlPoints;
    private int nbControlPoints;


    /// <summary>
    /// Filled by UpdateTrack as trackPointNumber*(n+1) vertices. They are laid out profile-major:
    /// vertex j*(n+1)+i is profile point j placed at path point i.
    /// </summary>
    public Vector3[] vs;  // the vertices of the mesh must be saved as a global variable 
    public int[] tris; // this is to allow the creation of the colliders

    //track model attribute using bezier track model
    public List<Vector2> trackModel;
    /// <summary>
    /// Number of profile points in trackModel. UpdateTrack uses it for both the vertex and the
    /// triangle layout, so the two must stay in step.
    /// </summary>
    private int trackPointNumber;

    ///////////////////////////////////////////////////////
    ///
    ///  Start Mesh Creation Process
    /// 
    //////////////////////////////////////////////////////

    public Vector3 start;
    public Vector3 end;
    /// <summary>
    /// Rebuilt from scratch on every UpdateTrackPath call rather than updated in place.
    /// </summary>
    BezierPath bezierPath;
    public GameObject skeleton;
    /// <summary>
    /// Set only in Start, so getInstance returns null until this component's Start has run.
    /// </summary>
    private static TrackGenerator instance;
    /// <summary>
    /// Gates ResetTrack. It is true after Start and after generateNextTrack, and false once a
    /// regeneration has finished.
    /// </summary>
    private bool trackUpdatedDuringPlay;
    /// <summary>
    /// False while ResetTrack is running and true once it returns.
    /// </summary>
    public bool isTrackReady;

    // Use this for initialization
    void Start()
    {
        instance = this; 
        float radius = 20;
        trackModel = new List<Vector2>();
        trackPointNumber = 25;

        //Ah la beauté du cercle
        float angle = 150;
        // Angles run from 150° to 390° in 10° steps, a 240° arc of radius 20. Entry 12 is at 270°,
        // which gives (0,-20), the lowest point of the trough below the path, and the two ends sit
        // at height +10.
        for(int i = 0; i < trackPointNumber; i++)
        {
            trackModel.Add(new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad) * radius, Mathf.Sin(angle * Mathf.Deg2Rad) * radius));
            angle += 10;
        }

        // Forces the first ResetTrack to generate the track.
        trackUpdatedDuringPlay = true; 
        ResetTrack();
    }

    /// <summary>
    /// Returns the component stored by Start; there is no lazy creation.
    /// </summary>
    public static TrackGenerator getInstance()
    {
        return instance;
    }

    //called when the track is started and when the ball quits the track
    public void ResetTrack()
    {
        isTrackReady = false; 
        // When no new track was generated since the last reset, the existing mesh is kept as it
        // is.
        if (trackUpdatedDuringPlay )
        {
            GenTrackPoints();
            GenerateRandomTrackControlPoint();
            UpdateTrack();
            trackUpdatedDuringPlay = false;
        }
        isTrackReady = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool isNearCheckPoint()
    {
       // Measures against the eighth-from-last control point with a 50-unit threshold, so it needs
       // at least eight control points. After a full generation the list holds 136 of them (7 seed
       // points plus 43 portions of 3).
       return Vector3.Distance(skeleton.transform.position, controlPoints[controlPoints.Count - 8]) <= 50;
    }

    public void generateNextTrack()
    {
        // Order matters. Trimming first leaves thirteen points to extend from, and UpdateTrack
        // must come after the new points so that the mesh and points match. Setting the flag makes
        // the next ResetTrack regenerate from the seed.
        RemoveUselessControlPoints();
        GenerateRandomTrackControlPoint();
        UpdateTrack();
        trackUpdatedDuringPlay = true;
    }

    //remove old control points to avoid memory problems
    private void RemoveUselessControlPoints()
    {
        // Keeps only the last 13 control points, so the list must already hold at least 13. After
        // this, a generation brings it to 13 + 43*3 = 142 points.
        controlPoints.RemoveRange(0, controlPoints.Count - 13);
    }

    private void GenerateRandomTrackControlPoint()
    {
        // Forty random portions followed by a fixed straight, straight, left curve, 43 portions in
        // all, each adding three control points.
        for(int i = 0; i < 40; i++)
        {
            GenerateRandomTrackPortionControlPoints();
        } 
        
        AddStraightLine(); 
        AddStraightLine(); 
        AddLeftCurve(); 
    }

    private void GenerateRandomTrackPortionControlPoints()
    {
        // The integer overload excludes the upper bound and returns 1 to 4. A left curve is chosen
        // with probability 1/2, and a straight or right curve each with 1/4.
        int randomInt = Random.Range(1, 5);
        switch (randomInt)
        {
            case (1):
                AddStraightLine();
                break; 
            case (2):
                AddLeftCurve();
                break;
            case (3):
                AddRightCurve();
                break;
            case (4):
                AddLeftCurve();
                break; 
            case (5):
                AddRightCurve();
                break; 
        }
    }

    //Matrix multiplication with the rotation matrix to generate control points for a left curve
    private void AddLeftCurve()
    {
        // Heading of the last sampled segment, including its y slope, so new portions keep
        // descending at the current grade. It needs at least two sampled points, which is why
        // GenTrackPoints builds the path first.
        Vector3 v1 = points[points.Length - 2];
        Vector3 v2 = points[points.Length - 1];
        Vector3 v3 = v2 - v1;
      

        //The 2 first control points needs to be 100 unit from the last control points
        float norm = 200 / v3.magnitude;
        Vector3 v4 = v3 * norm;
        // PI/angle with angle in [3,6) gives a turn between 30° and 60°. The rotation is about the
        // y axis and keeps v4.y. With this sign, forward (0,0,1) turned by 90° becomes (-1,0,0).
        float angle = Random.Range(3f, 6f);
        Vector3 v5 = new Vector3(v4.x * Mathf.Cos(Mathf.PI / angle) - v4.z * Mathf.Sin(Mathf.PI / angle), v4.y, v4.x * Mathf.Sin(Mathf.PI / angle) + v4.z * Mathf.Cos(Mathf.PI / angle));

        // The three points lie at L+v4/2, L+v4+v5/2 and L+v4+v5, where L is the old last point.
        // Count-2 in the second line is L again because one point was added already. Example:
        // heading (0,0,200) at 45° gives P1=L+(0,0,100), P2≈L+(-70.7,0,270.7),
        // P3≈L+(-141.4,0,341.4).
        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v4 / 2);
        controlPoints.Add(controlPoints[controlPoints.Count - 2] + v4 + v5 / 2);
        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v5 / 2);
        //update track with the control points added
        UpdateTrackPath();
    }

    private void AddRightCurve()
    {
        Vector3 v1 = points[points.Length - 2];
        Vector3 v2 = points[points.Length - 1];
        Vector3 v3 = v2 - v1;


        //The 2 first control points needs to be 100 unit from the last control points
        float norm = 200 / v3.magnitude;
        Vector3 v4 = v3 * norm;
        float angle = Random.Range(3f, 6f);
        // Same construction as AddLeftCurve with the angle negated, so forward (0,0,1) turns
        // towards +x.
        Vector3 v5 = new Vector3(v4.x * Mathf.Cos(-Mathf.PI / angle) - v4.z * Mathf.Sin(-Mathf.PI / angle), v4.y, v4.x * Mathf.Sin(-Mathf.PI / angle) + v4.z * Mathf.Cos(-Mathf.PI / angle));

        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v4 / 2);
        controlPoints.Add(controlPoints[controlPoints.Count - 2] + v4 + v5 / 2);
        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v5 / 2);
        UpdateTrackPath();
    }

    private void AddStraightLine()
    {
        Vector3 v1 = points[points.Length - 2];
        Vector3 v2 = points[points.Length - 1];
        Vector3 v3 = v2 - v1;
        // Three points spaced 200 units apart along the current heading, each placed relative to
        // the one just added.
        float norm = 200 / v3.magnitude;
        Vector3 v4 = v3 * norm;

        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v4);
        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v4);
        controlPoints.Add(controlPoints[controlPoints.Count - 1] + v4);
        UpdateTrackPath();

    }

    private void UpdateTrackPath()
    {
        // Re-samples the whole control list each time. GetDrawingPoints1's result replaces points,
        // and the Add* methods and UpdateTrack read from it.
        bezierPath = new BezierPath();
        bezierPath.SetControlPoints(controlPoints);
        points = bezierPath.GetDrawingPoints1().ToArray();
    }

    // With the left and right vectors determined, we can now generate the track mesh
    private void UpdateTrack()
    {
        MeshFilter meshFilter;
        Mesh m;

        // The first call creates the filter and mesh. Later calls destroy the old shared mesh and
        // attach a fresh one rather than reusing it.
        if (gameObject.GetComponent(typeof(MeshFilter)) == null)
        {
            meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
            m = new Mesh();
            meshFilter.sharedMesh = m;
        }
        else
        {
            meshFilter = gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
            meshFilter.sharedMesh.Clear();
            Destroy(meshFilter.sharedMesh);
            meshFilter.sharedMesh = null;
            m = new Mesh();
            meshFilter.sharedMesh = m;
        }

        // n is the index of the last sampled point, so each profile row holds n+1 vertices and n
        // quads.
        n = points.Length - 1; // points from the spline curve

        this.start = points[0];
        this.end = points[n];

        // Equal to trackPointNumber*(n+1). For example, with 100 points (n=99) it is 25*100 = 2500
        // vertices.
        vs = new Vector3[trackPointNumber * 2 + (n - 1) * trackPointNumber];

        //create vertices
        int k = 0; 
        float x = 0; 
        float y = 0; 
        for (int j = 0; j < trackPointNumber; j++)
        {
            x = trackModel[j].x;
            y = trackModel[j].y;

            // Defaults are only used if the loop body never sets them. At i==n the values from
            // segment n-1 are reused, so the last point takes the previous segment's orientation.
            Vector3 dir = Vector3.forward; //Direction of the current control point
            Vector3 l = Vector3.left;
            Vector3 up = Vector3.up;
            for (int i = 0; i <= n; i++)
            {
                if (i != n)
                {
                    dir = points[i + 1] - points[i];
                    // Flattening the heading keeps the cross-section upright on slopes. Offsets
                    // are applied horizontally via the cross product and vertically via world up.
                    dir.y = 0;
                    dir.Normalize();
                    // Cross(up, dir) is the horizontal perpendicular to dir. For dir=(0,0,1) it is
                    // (1,0,0), so positive profile x lies on the +x side of the path.
                    l = Vector3.Cross(up, dir);
                }

                vs[k++] = points[i] + l * x + Vector3.up * y;
            }
        }
        m.vertices = vs;
        // cacluate the uv's for each vertex
        Vector2[] uvs = new Vector2[vs.Length];
        for (int i = 0; i < uvs.Length; i++)
        {
            // Planar world-space mapping, so the texture tiles by world x/z and does not follow
            // the track direction.
            uvs[i] = new Vector2(vs[i].x, vs[i].z);
        }

        m.uv = uvs;


        //create triangles
        tris = new int[n * (trackPointNumber * 2) * 3]; // two triangles
        k = 0;
        // Quad (i,c) joins profile points i and i+1 at path points c and c+1. With n=99, i=0 and
        // c=0 it yields triangles (0,1,100) and (1,101,100).
        for (int i = 0; i < trackPointNumber; i++)
        {
            for (int c = 0; c < n; c++)
            {
                // Skips the strip after the last profile point, so the arc is not closed back to
                // profile point 0 even though the index expressions use a modulo.
                if(i%trackPointNumber < trackPointNumber - 1)
                {
                    tris[k] = i * (n + 1) + c;
                    tris[k + 1] = i * (n + 1) + c + 1;
                    tris[k + 2] = ((i + 1) % trackPointNumber) * (n + 1) + c;
                    tris[k + 3] = i * (n + 1) + c + 1;
                    tris[k + 4] = ((i + 1) % trackPointNumber) * (n + 1) + c + 1;
                    tris[k + 5] = ((i + 1) % trackPointNumber) * (n + 1) + c;

                    k += 6;
                }                   
            }
        }

        m.triangles = tris;
        // Normals must be computed after the triangles are set.
        m.RecalculateNormals();

        //Add mesh collider
        if (gameObject.GetComponent<MeshCollider>() == null)
        {
            gameObject.AddComponent(typeof(MeshCollider));
            // The physics material is loaded from Resources only when the collider is first
            // created; later rebuilds keep the same collider.
            PhysicMaterial R = Resources.Load("Materials/Physics/Ice") as PhysicMaterial;
            gameObject.collider.material = R;
        }
        else
        {
            // Clearing and reassigning the shared mesh makes the existing collider rebuild from
            // the newly created mesh.
            gameObject.GetComponent<MeshCollider>().sharedMesh = null;
            gameObject.GetComponent<MeshCollider>().sharedMesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
        }
    }
    
    private void GenTrackPoints()
    {
        // Seven seed points straight along +z, dropping 10 units for every 100 forward, which
        // gives the starting slope.
        controlPoints = new List<Vector3>() {
            new Vector3(0, 0 ,0), 
            new Vector3(0, -10, +100),
            new Vector3(0, -20, +200),
            new Vector3(0, -30, +300),
            new Vector3(0, -40, +400),
            new Vector3(0, -50, +500),
            new Vector3(0, -60, +600),
        };

        // Builds points so that the Add* methods have at least two sampled points to read a
        // heading from.
        UpdateTrackPath(); 
    }

    private List<Vector3> GetTrack1()
    {
        // Returns a newly allocated list from a fixed table of positions on every call.
        List<Vector3> trackPoints1 = new List<Vector3>(){
        new Vector3(-0.005f, 0.001f, 0.034f),
        new Vector3(-5.883f, -2.732f, 4.607f),
        new Vector3(-11.762f, -5.506f, 9.139f),
        new Vector3(-17.643f, -8.32f, 13.63f),
        new Vector3(-23.524f, -11.173f, 18.081f),
        new Vector3(-29.405f, -14.064f, 22.493f),
        new Vector3(-35.284f, -16.991f, 26.866f),
        new Vector3(-41.162f, -19.955f, 31.203f),
        new Vector3(-47.037f, -22.953f, 35.503f),
        new Vector3(-52.907f, -25.986f, 39.768f),
        new Vector3(-58.774f, -29.052f, 43.999f),
        new Vector3(-64.635f, -32.149f, 48.197f),
        new Vector3(-70.49f, -35.278f, 52.362f),
        new Vector3(-76.338f, -38.437f, 56.497f),
        new Vector3(-82.178f, -41.625f, 60.601f),
        new Vector3(-88.01f, -44.841f, 64.675f),
        new Vector3(-93.832f, -48.084f, 68.721f),
        new Vector3(-99.644f, -51.354f, 72.74f),
        new Vector3(-105.445f, -54.648f, 76.733f),
        new Vector3(-111.234f, -57.967f, 80.7f),
        new Vector3(-117.01f, -61.309f, 84.643f),
        new Vector3(-122.773f, -64.673f, 88.562f),
        new Vector3(-128.521f, -68.059f, 92.458f),
        new Vector3(-134.254f, -71.465f, 96.334f),
        new Vector3(-139.971f, -74.89f, 100.188f),
        new Vector3(-145.672f, -78.333f, 104.023f),
        new Vector3(-151.354f, -81.794f, 107.84f),
        new Vector3(-157.019f, -85.271f, 111.639f),
        new Vector3(-162.663f, -88.763f, 115.421f),
        new Vector3(-168.288f, -92.27f, 119.187f),
        new Vector3(-173.892f, -95.791f, 122.939f),
        new Vector3(-179.474f, -99.323f, 126.677f),
        new Vector3(-185.034f, -102.868f, 130.403f),
        new Vector3(-190.57f, -106.422f, 134.117f),
        new Vector3(-196.082f, -109.986f, 137.819f),
        new Vector3(-201.569f, -113.559f, 141.512f),
        new Vector3(-207.03f, -117.139f, 145.197f),
        new Vector3(-212.464f, -120.726f, 148.873f),
        new Vector3(-217.871f, -124.318f, 152.542f),
        new Vector3(-223.249f, -127.915f, 156.206f),
        new Vector3(-228.599f, -131.516f, 159.865f),
        new Vector3(-233.918f, -135.119f, 163.519f),
        new Vector3(-239.207f, -138.724f, 167.171f),
        new Vector3(-244.464f, -142.329f, 170.82f),
        new Vector3(-249.688f, -145.934f, 174.469f),
        new Vector3(-254.88f, -149.538f, 178.118f),
        new Vector3(-260.037f, -153.14f, 181.767f),
        new Vector3(-265.159f, -156.738f, 185.418f),
        new Vector3(-270.246f, -160.332f, 189.073f),
        new Vector3(-275.296f, -163.921f, 192.731f),
        new Vector3(-280.309f, -167.504f, 196.394f),
        new Vector3(-286.811f, -172.139f, 201.128f),
        new Vector3(-293.495f, -176.853f, 205.922f),
        new Vector3(-300.35f, -181.641f, 210.771f),
        new Vector3(-307.365f, -186.496f, 215.671f),
        new Vector3(-314.529f, -191.412f, 220.618f),
        new Vector3(-321.831f, -196.382f, 225.607f),
        new Vector3(-329.26f, -201.399f, 230.635f),
        new Vector3(-336.806f, -206.458f, 235.696f),
        new Vector3(-344.457f, -211.551f, 240.787f),
        new Vector3(-352.202f, -216.673f, 245.903f),
        new Vector3(-360.031f, -221.816f, 251.041f),
        new Vector3(-367.933f, -226.975f, 256.195f),
        new Vector3(-375.896f, -232.143f, 261.362f),
        new Vector3(-383.911f, -237.313f, 266.538f),
        new Vector3(-391.965f, -242.479f, 271.717f),
        new Vector3(-400.048f, -247.635f, 276.896f),
        new Vector3(-408.149f, -252.774f, 282.071f),
        new Vector3(-416.257f, -257.89f, 287.237f),
        new Vector3(-424.362f, -262.976f, 292.391f),
        new Vector3(-432.452f, -268.026f, 297.527f),
        new Vector3(-440.516f, -273.033f, 302.641f),
        new Vector3(-448.544f, -277.991f, 307.73f),
        new Vector3(-456.524f, -282.894f, 312.789f),
        new Vector3(-464.447f, -287.735f, 317.814f),
        new Vector3(-472.299f, -292.507f, 322.801f),
        new Vector3(-480.072f, -297.204f, 327.744f),
        new Vector3(-487.753f, -301.82f, 332.641f),
        new Vector3(-495.333f, -306.348f, 337.486f),
        new Vector3(-502.8f, -310.782f, 342.276f),
        new Vector3(-510.142f, -315.115f, 347.007f),
        new Vector3(-517.35f, -319.341f, 351.673f),
        new Vector3(-524.413f, -323.454f, 356.271f),
        new Vector3(-531.318f, -327.446f, 360.796f),
        new Vector3(-538.056f, -331.312f, 365.245f),
        new Vector3(-544.616f, -335.045f, 369.612f),
        new Vector3(-550.987f, -338.639f, 373.894f),
        new Vector3(-557.157f, -342.087f, 378.087f),
        new Vector3(-563.116f, -345.382f, 382.186f),
        new Vector3(-568.853f, -348.519f, 386.187f),
        new Vector3(-574.357f, -351.491f, 390.085f),
        new Vector3(-579.617f, -354.291f, 393.877f),
        new Vector3(-584.622f, -356.913f, 397.558f),
        new Vector3(-589.361f, -359.35f, 401.124f),
        new Vector3(-593.824f, -361.597f, 404.571f),
        new Vector3(-597.999f, -363.646f, 407.894f),
        new Vector3(-601.876f, -365.491f, 411.089f),
        new Vector3(-605.443f, -367.126f, 414.152f),
        new Vector3(-608.69f, -368.544f, 417.078f),
        new Vector3(-611.605f, -369.739f, 419.864f),
        new Vector3(-614.179f, -370.704f, 422.505f),
        new Vector3(-622.271f, -373.333f, 431.262f),
        new Vector3(-630.033f, -375.393f, 439.851f),
        new Vector3(-637.467f, -376.906f, 448.264f),
        new Vector3(-644.575f, -377.892f, 456.495f),
        new Vector3(-651.358f, -378.372f, 464.537f),
        new Vector3(-657.817f, -378.367f, 472.381f),
        new Vector3(-663.955f, -377.898f, 480.021f),
        new Vector3(-669.774f, -376.986f, 487.448f),
        new Vector3(-675.274f, -375.652f, 494.657f),
        new Vector3(-680.458f, -373.916f, 501.638f),
        new Vector3(-685.327f, -371.799f, 508.386f),
        new Vector3(-689.883f, -369.323f, 514.891f),
        new Vector3(-694.128f, -366.508f, 521.148f),
        new Vector3(-698.063f, -363.375f, 527.149f),
        new Vector3(-701.691f, -359.944f, 532.885f),
        new Vector3(-705.012f, -356.238f, 538.351f),
        new Vector3(-708.028f, -352.276f, 543.538f),
        new Vector3(-710.742f, -348.08f, 548.439f),
        new Vector3(-713.155f, -343.67f, 553.047f),
        new Vector3(-715.268f, -339.067f, 557.355f),
        new Vector3(-717.083f, -334.292f, 561.354f),
        new Vector3(-718.603f, -329.367f, 565.037f),
        new Vector3(-719.828f, -324.311f, 568.398f),
        new Vector3(-720.76f, -319.146f, 571.429f),
        new Vector3(-721.401f, -313.892f, 574.122f),
        new Vector3(-721.753f, -308.572f, 576.47f),
        new Vector3(-721.817f, -303.204f, 578.465f),
        new Vector3(-721.596f, -297.81f, 580.101f),
        new Vector3(-721.09f, -292.412f, 581.37f),
        new Vector3(-720.302f, -287.03f, 582.263f),
        new Vector3(-719.232f, -281.684f, 582.775f),
        new Vector3(-717.884f, -276.396f, 582.898f),
        new Vector3(-716.258f, -271.187f, 582.623f),
        new Vector3(-714.356f, -266.077f, 581.945f),
        new Vector3(-712.181f, -261.088f, 580.855f),
        new Vector3(-709.733f, -256.24f, 579.346f),
        new Vector3(-707.014f, -251.554f, 577.411f),
        new Vector3(-704.026f, -247.05f, 575.042f),
        new Vector3(-700.771f, -242.751f, 572.232f),
        new Vector3(-697.25f, -238.676f, 568.973f),
        new Vector3(-693.465f, -234.847f, 565.259f),
        new Vector3(-689.418f, -231.284f, 561.081f),
        new Vector3(-685.111f, -228.009f, 556.432f),
        new Vector3(-680.544f, -225.041f, 551.306f),
        new Vector3(-675.721f, -222.403f, 545.694f),
        new Vector3(-670.642f, -220.115f, 539.589f),
        new Vector3(-665.309f, -218.197f, 532.983f),
        new Vector3(-659.724f, -216.671f, 525.871f),
        new Vector3(-653.889f, -215.558f, 518.243f),
        new Vector3(-647.805f, -214.878f, 510.093f),
        new Vector3(-643.027f, -214.696f, 503.685f),
        new Vector3(-638.419f, -214.857f, 497.641f),
        new Vector3(-633.988f, -215.351f, 491.961f),
        new Vector3(-629.74f, -216.166f, 486.643f),
        new Vector3(-625.679f, -217.293f, 481.687f),
        new Vector3(-621.811f, -218.719f, 477.092f),
        new Vector3(-618.142f, -220.434f, 472.856f),
        new Vector3(-614.676f, -222.427f, 468.98f),
        new Vector3(-611.42f, -224.688f, 465.462f),
        new Vector3(-608.38f, -227.205f, 462.3f),
        new Vector3(-605.56f, -229.967f, 459.496f),
        new Vector3(-602.966f, -232.964f, 457.046f),
        new Vector3(-600.603f, -236.185f, 454.951f),
        new Vector3(-598.478f, -239.619f, 453.21f),
        new Vector3(-596.595f, -243.255f, 451.822f),
        new Vector3(-594.96f, -247.082f, 450.786f),
        new Vector3(-593.578f, -251.089f, 450.101f),
        new Vector3(-592.456f, -255.266f, 449.766f),
        new Vector3(-591.597f, -259.601f, 449.78f),
        new Vector3(-591.009f, -264.084f, 450.143f),
        new Vector3(-590.697f, -268.703f, 450.854f),
        new Vector3(-590.665f, -273.449f, 451.911f),
        new Vector3(-590.92f, -278.309f, 453.314f),
        new Vector3(-591.466f, -283.274f, 455.062f),
        new Vector3(-592.31f, -288.332f, 457.154f),
        new Vector3(-593.457f, -293.472f, 459.589f),
        new Vector3(-594.913f, -298.684f, 462.367f),
        new Vector3(-596.682f, -303.957f, 465.486f),
        new Vector3(-598.771f, -309.279f, 468.945f)

        };
        return trackPoints1;

    }

}
