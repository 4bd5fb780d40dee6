/*
 * Turns a left-mouse drag into a cut across all sprites and pins one resulting piece per sliced
 * sprite with a 2D hinge. While moves remain, Update records the world point where the button went
 * down. On the frame the button is released, it slices every sprite along the line to the current
 * point. Pieces tagged hingeObject are scored by the distance from their vertex-averaged center to
 * two configured anchors. For each sliced sprite, the piece nearest its anchor gets a HingeJoint2D
 * using that anchor pair, and each successful cut refreshes the moves label, updates the shared
 * static move count and plays the attached sound.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SliceManager_HingeJointScriptBackup : MonoBehaviour
{
    #region Variables
    #region Private
    /// <summary>
    /// World point captured on the first frame the left button is held; the cut runs from here to
    /// the point where the button is released.
    /// </summary>
    private Vector3 mouseStartPosition;
    /// <summary>
    /// True while the button is held, so the start point is set only once per drag and the release
    /// is detected on the next frame the button is up.
    /// </summary>
    private bool mousePressed;
    /// <summary>
    /// Counts only cuts that actually split something; compared against numberOfMoves to stop
    /// accepting input.
    /// </summary>
    private int sliceCounter;
    /// <summary>
    /// Counts hinge-tagged pieces across every cut since load and is not reset in this class, so
    /// only the first such piece takes the immediate-hinge branch in Update.
    /// </summary>
    public int hingeCounter;
    private GameObject lblMoves;
    private AudioSource aSource;
    #endregion

    #region Public
    /// <summary>
    /// Move budget; with the default of 1, one successful cut ends input and the label reads 1 / 1.
    /// </summary>
    public int numberOfMoves = 1;
    public string sliceTag = "none";
    /// <summary>
    /// Two candidate hinge points, each paired with its connected anchor; a piece is pinned using
    /// whichever of anchor1 or anchor2 is nearer its center.
    /// </summary>
    public Vector2 anchor1;
    public Vector2 connectedAnchor1;
    public Vector2 anchor2;
    public Vector2 connectedAnchor2;
    #endregion 
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Awake()
    {
        // Cached here because Update plays it after each successful cut.
        aSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Static counters on the other script are zeroed so the scene starts with no collisions or
        // moves recorded.
        PointObjectCollisionScript.countCollision = 0;
        PointObjectCollisionScript.nMoves = 0;
        sliceCounter = 0;
        lblMoves = GameObject.Find("lblMoves");
        // Shows progress as done / allowed, e.g. 0 / 3 at start.
        lblMoves.GetComponent<Text>().text = sliceCounter.ToString() + " / " + numberOfMoves.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the budget is used up, all mouse input is ignored.
        if (sliceCounter < numberOfMoves)
        {
            // Converted every frame so that on the release frame it holds the end point of the
            // drag.
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //slice on mouse drag
            if (Input.GetMouseButton(0))
            {
                if (!mousePressed)
                { mouseStartPosition = mp; }

                mousePressed = true;
            }
            else if (mousePressed)
            {
                // Filled by reference by the slicer, one entry per sprite that was cut.
                List<SpriteSlicer2DSliceInfo> slices = new List<SpriteSlicer2DSliceInfo>();
                if (sliceTag == "none")
                {
                    SpriteSlicer2D.SliceAllSprites(mouseStartPosition, mp, false, ref slices);
                }
                else
                {
                    sliceTag = sliceTag + " | hingeObject";
                    SpriteSlicer2D.SliceAllSprites(mouseStartPosition, mp, false, ref slices, sliceTag);
                }
                mousePressed = false;


                // A release that cuts nothing does not use up a move or play the sound.
                if (slices.Count > 0)
                {
                    

                    sliceCounter++;


                    for (int i = 0; i < slices.Count; i++)
                    {
                        // Candidates are collected per sliced sprite, so each original sprite gets
                        // at most one hinge from this list.
                        List<HingeSliceObjectClass> hingeSliceList = new List<HingeSliceObjectClass>();

                        for (int s = 0; s < slices[i].ChildObjects.Count; s++)
                        {
                            GameObject slicedObject = slices[i].ChildObjects[s];
                            // Only child pieces tagged hingeObject can receive a joint; other
                            // pieces are left free.
                            if (slicedObject.tag == "hingeObject")
                            {
                                hingeCounter++;
                                
                                PolygonCollider2D newSlicedObjectCollider = slicedObject.GetComponent<PolygonCollider2D>();
                                // The center is the mean of the collider's world-space vertices,
                                // not the area centroid.
                                Vector3 newSlicedObjectCenter = FindCenter(newSlicedObjectCollider);
                                
                                // The Vector3 center converts to Vector2, dropping z, so anchors
                                // are compared as world x/y positions.
                                float newDistance1 = Vector2.Distance(anchor1, newSlicedObjectCenter);
                                float newDistance2 = Vector2.Distance(anchor2, newSlicedObjectCenter);

                                // The first hinge piece is pinned at once, without competing
                                // against sibling pieces.
                                if (hingeCounter == 1)
                                {
                                    Vector2 thisAnchor;
                                    Vector2 thisConnectedAnchor;
                                    // The comparison is strict, so anchor1 wins a tie: distances
                                    // of 2 and 2 pick anchor1.
                                    if (newDistance2 < newDistance1)
                                    {
                                        thisAnchor = anchor2;
                                        thisConnectedAnchor = connectedAnchor2;
                                    }
                                    else
                                    {
                                        thisAnchor = anchor1;
                                        thisConnectedAnchor = connectedAnchor1;
                                    }
                                    slicedObject.AddComponent<HingeJoint2D>();
                                    slicedObject.GetComponent<HingeJoint2D>().anchor = thisAnchor;
                                    slicedObject.GetComponent<HingeJoint2D>().connectedAnchor = thisConnectedAnchor;
                                    slicedObject.GetComponent<HingeJoint2D>().enableCollision = true;
                                    
                                    Debug.Log("name : " + slicedObject.name + "," + newDistance1 + "," + newDistance2);
                                }
                                else
                                {
                                    float closestAnchorDistance;
                                    Vector2 thisAnchor;
                                    Vector2 thisConnectedAnchor;

                                    if (newDistance2 < newDistance1)
                                    {
                                        closestAnchorDistance = newDistance2;
                                        thisAnchor = anchor2;
                                        thisConnectedAnchor = connectedAnchor2;
                                    }
                                    else
                                    {
                                        closestAnchorDistance = newDistance1;
                                        thisAnchor = anchor1;
                                        thisConnectedAnchor = connectedAnchor1;
                                    }

                                    // Later pieces are queued with their nearest-anchor distance
                                    // so that only the closest of this sprite's pieces is pinned
                                    // below.
                                    HingeSliceObjectClass newSlicedObject = new HingeSliceObjectClass();
                                    newSlicedObject.hingeObject = slicedObject;
                                    newSlicedObject.distance = closestAnchorDistance;
                                    newSlicedObject.hingeAnchor = thisAnchor;
                                    newSlicedObject.hingeConnectedAnchor = thisConnectedAnchor;
                                    hingeSliceList.Add(newSlicedObject);

                                    Debug.Log("name : " + slicedObject.name + "," + newDistance1 + "," + newDistance2);
                                }
                            }
                        }

                        if (hingeSliceList.Count > 0)
                        {
                            int chosenHingeIndex = 0;
                            float hingeSliceDistance = hingeSliceList[0].distance;

                            // Linear minimum search; strict < keeps the earliest on ties, so
                            // distances 3, 1, 1 choose index 1.
                            for (int hs = 0; hs < hingeSliceList.Count; hs++)
                            {
                                if (hingeSliceList[hs].distance < hingeSliceDistance)
                                {
                                    hingeSliceDistance = hingeSliceList[hs].distance;
                                    chosenHingeIndex = hs;
                                    
                                }
                            }

                            GameObject slicedObject = hingeSliceList[chosenHingeIndex].hingeObject;
                            slicedObject.AddComponent<HingeJoint2D>();
                            slicedObject.GetComponent<HingeJoint2D>().anchor = hingeSliceList[chosenHingeIndex].hingeAnchor;
                            slicedObject.GetComponent<HingeJoint2D>().connectedAnchor = hingeSliceList[chosenHingeIndex].hingeConnectedAnchor;
                            slicedObject.GetComponent<HingeJoint2D>().enableCollision = true;
                        }
                    }

                    
                    // The label is looked up again and refreshed after the cut, and nMoves mirrors
                    // the local counter for the other script.
                    lblMoves = GameObject.Find("lblMoves");
                    lblMoves.GetComponent<Text>().text = sliceCounter.ToString() + " / " + numberOfMoves.ToString();
                    PointObjectCollisionScript.nMoves = sliceCounter;
                    aSource.Play();
                }
            }
        }
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Returns the polygon vertex nearest to point, in world space; with no vertices it returns the
    /// zero vector.
    /// </summary>
    private Vector2 FindClosest(PolygonCollider2D poly, Vector2 point)
    {
        float closestDist = Mathf.Infinity;
        Vector3 closestPoint = Vector3.zero;

        // For every point in the polygon
        foreach (Vector2 p in poly.points)
        {
            Vector3 worldLocalPoint = poly.transform.TransformPoint(p);
            // Get the current closest distance
            float dist = Vector2.Distance(worldLocalPoint, point);

            if (dist < closestDist)
            {
                closestDist = dist;
                closestPoint = worldLocalPoint;
            }
        }

        // Return the closest point
        return closestPoint;
    }
    /// <summary>
    /// Same scan as FindClosest, but it yields the distance itself; a polygon with no vertices
    /// gives Infinity.
    /// </summary>
    private float FindClosestDistance(PolygonCollider2D poly, Vector2 point)
    {
        float closestDist = Mathf.Infinity;


        // For every point in the polygon
        foreach (Vector2 p in poly.points)
        {
            Vector3 worldLocalPoint = poly.transform.TransformPoint(p);
            // Get the current closest distance
            float dist = Vector2.Distance(worldLocalPoint, point);

            if (dist < closestDist)
            {
                closestDist = dist;
                
            }
        }

        // Return the closest distance
        return closestDist;
    }

    /// <summary>
    /// Sums the vertices transformed by the collider's transform and divides by their count; a
    /// square (0,0),(2,0),(2,2),(0,2) under an identity transform yields (1,1).
    /// </summary>
    private Vector3 FindCenter(PolygonCollider2D poly)
    {
        Vector3 polyCenter = Vector3.zero;
        // For every point in the polygon
        foreach (Vector2 p in poly.points)
        {
            polyCenter += poly.transform.TransformPoint(p);
        }

        return polyCenter / poly.points.Length;
    }
    #endregion

    #region custom class
    /// <summary>
    /// Record for one piece, used to pick the single nearest piece before a joint is added.
    /// </summary>
    public class HingeSliceObjectClass
    {
        public GameObject hingeObject;
        public float distance;
        public Vector2 hingeAnchor;
        public Vector2 hingeConnectedAnchor;
    }
    #endregion
    
}
