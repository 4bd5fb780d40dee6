/*
 * Slices sprites on mouse release and hinges the resulting hingeObject pieces to one of two anchor
 * pairs configured in the inspector. hingeCounter counts hinge pieces across every cut. The first
 * two pieces are hinged immediately to whichever pair's connectedAnchor is nearer. Later pieces
 * are queued per slice, and only the closest one gets a joint. Start does not fill the moves
 * label, so the label first appears after the first successful cut.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class SliceManager_HingeJointScript : MonoBehaviour
{

	public int numberOfMoves=1;
	public string sliceTag="none";
	private Vector3 mouseStartPosition;
	private bool mousePressed;
	private int sliceCounter ;
	/// <summary>
	/// Start does not reset this counter, so it keeps counting across every slice for the
	/// component's lifetime.
	/// </summary>
	public int hingeCounter =0;

	private GameObject lblMoves;

	private AudioSource aSource;

	/// <summary>
	/// There are two alternative joint setups. In each pair, the connected anchor is also the point
	/// used to measure distances.
	/// </summary>
	public Vector2 anchor1;
	public Vector2 connectedAnchor1;
	public Vector2 anchor2;
	public Vector2 connectedAnchor2;
	void Awake(){
		aSource = GetComponent<AudioSource> ();
	}

	// Use this for initialization
	void Start ()
	{
		PointObjectCollisionScript.countCollision = 0;

		PointObjectCollisionScript.nMoves = 0;

		sliceCounter = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sliceCounter < numberOfMoves) {
			var currentMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			if (Input.GetMouseButton (0)) {
				
				if (!mousePressed) {
					mouseStartPosition = currentMousePosition;
				}
				
				mousePressed = true;
			}
			else {
				if (mousePressed) {
					var slices = new List<SpriteSlicer2DSliceInfo> ();

					if(sliceTag.Equals("none")){
						SpriteSlicer2D.SliceAllSprites (mouseStartPosition, currentMousePosition, false, ref slices);
					}
					else{
						sliceTag=sliceTag+ " | hingeObject";
						SpriteSlicer2D.SliceAllSprites (mouseStartPosition, currentMousePosition, false, ref slices,sliceTag );
					}
					
					mousePressed = false;
					if (slices.Count > 0) {
						sliceCounter++;
						for (int k=0; k<slices.Count; k++) {

							List<HingeSliceObjectClass> minSliceDistance= new List<HingeSliceObjectClass>();

							for (int i=0; i< slices[k].ChildObjects.Count; i++) {
								GameObject g=slices[k].ChildObjects[i];
								if(g.tag == "hingeObject"){
									hingeCounter++;
									PolygonCollider2D p =g.GetComponent<PolygonCollider2D>();
									Debug.Log("name : "+ g.name + ",poly center : "+ p.bounds.center);
									// The distances from the piece's collider bounds center to
									// each connected anchor decide which pair the piece uses.
									float d1=Vector2.Distance(connectedAnchor1,p.bounds.center);
									float d2 = Vector2.Distance(connectedAnchor2,p.bounds.center);
									// Only the first two hinge pieces ever seen take this branch:
									// a third piece, even in the same cut, is queued instead.
									if(hingeCounter <=2){
										Vector2 inAnchor;
										Vector2 connAnchor;
										// A tie goes to pair 1: with d1 = d2 = 0.5, anchor1 is
										// used.
										if(d2 < d1){

											inAnchor =anchor2;
											connAnchor=connectedAnchor2;
											
										}else{

											inAnchor =anchor1;
											connAnchor=connectedAnchor1;
											
										}
										
										g.AddComponent<HingeJoint2D> ();
										g.GetComponent<HingeJoint2D> ().anchor = inAnchor;
										g.GetComponent<HingeJoint2D> ().connectedAnchor = connAnchor;
										g.GetComponent<HingeJoint2D> ().enableCollision= true;
										Debug.Log("hingecount : "+ hingeCounter+ ",name : "+ g.name + ",d1 : "+ d1 + ",d2 : "+ d2);
									}else{
										
										Vector2 inAnchor;
										Vector2 connAnchor;
										float closestAnchorDistance;
										if(d2 < d1){
											closestAnchorDistance=d2;
											inAnchor =anchor2;
											connAnchor=connectedAnchor2;
											
										}else{
											closestAnchorDistance=d1;
											inAnchor =anchor1;
											connAnchor=connectedAnchor1;
											
										}
										// Queues the piece with its nearer pair and that distance
										// for the per-slice selection.
										HingeSliceObjectClass hingeSlice= new HingeSliceObjectClass();
										hingeSlice.hingeObject=g;
										hingeSlice.distance=closestAnchorDistance;
										hingeSlice.hingeAnchor=inAnchor;
										hingeSlice.hingeConnectedAnchor=connAnchor;
										minSliceDistance.Add(hingeSlice);
									}
								}
								
							}

							// Chooses the queued piece with the smallest distance, keeping the
							// first one on ties, and logs each candidate's bounds while looping.
							if(minSliceDistance.Count > 0){
								int minIndex=0;
								float distance=minSliceDistance[0].distance;

							
								for(int m=0;m< minSliceDistance.Count;m++ ){
									
									if(minSliceDistance[m].distance < distance){
										distance=minSliceDistance[m].distance;
										minIndex=m;
									}
									PolygonCollider2D inner=minSliceDistance[m].hingeObject.GetComponent<PolygonCollider2D>();
									Debug.Log("name : "+ minSliceDistance[m].hingeObject.name+ ", max : "+ inner.bounds.max + ",min : "+ inner.bounds.min +",center : "+ inner.bounds.center + ",extents: "+inner.bounds.extents);									
								}
								
								GameObject g = minSliceDistance[minIndex].hingeObject;
								
								// Only the chosen piece gets a joint; the other queued pieces of
								// this slice stay free.
								g.AddComponent<HingeJoint2D> ();
								Debug.Log("name : "+g.name +",hingeminindex : "+ minIndex);
								g.GetComponent<HingeJoint2D> ().anchor = minSliceDistance[minIndex].hingeAnchor;
								g.GetComponent<HingeJoint2D> ().connectedAnchor = minSliceDistance[minIndex].hingeConnectedAnchor;
								g.GetComponent<HingeJoint2D> ().enableCollision= true;
							}
						}

						// The label is looked up again here; this is its first fill, since Start
						// skips it.
						lblMoves = GameObject.Find ("lblMoves");
						lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();

						PointObjectCollisionScript.nMoves = sliceCounter;

						aSource.Play ();
					}
				}
			}
		}
	}
	/// <summary>
	/// Points are transformed with the collider's transform, so results are in world space.
	/// </summary>
	private Vector2 FindClosest(PolygonCollider2D poly,Vector2 point)
	{ 
		float min = Mathf.Infinity; 
		Vector3 closest= Vector3.zero;
		foreach(Vector2 p in poly.points){   
			Vector3 result=poly.transform.TransformPoint(p);
			float dist = Vector2.Distance(result, point); 
			if( dist < min ) {
				min = dist;  
				closest = result;
			}
		}
		return closest;
	}
	private float FindClosestDistance(PolygonCollider2D poly,Vector2 point)
	{ 
		float min = Mathf.Infinity; 
	
		foreach(Vector2 p in poly.points){   
			Vector3 result=poly.transform.TransformPoint(p);
			float dist = Vector2.Distance(result, point); 
			if( dist < min ) {
				min = dist;  				
			}
		}
		return min;
	}
	private Vector3 FindCenter(PolygonCollider2D poly)
	{
		Vector3 center = Vector3.zero;
		foreach(Vector2 p in poly.points)
		{
			
			center+=poly.transform.TransformPoint(p);
		}
		return center/poly.points.Length; 
	}
	
	/// <summary>
	/// Computes a polygon centroid with the shoelace formula over points 0..lastPointIndex. For the
	/// square (0,0), (1,0), (1,1), (0,1) with lastPointIndex 3, the cross terms are 0, 1, 1 and 0,
	/// so the area is 1. The x and y sums are both 3, and multiplying each by 1/6 gives (0.5, 0.5).
	/// Reversing the winding negates both the area and the sums, so the result does not change.
	/// </summary>
	public static Vector2 CalculateCentroid(Vector2[] points, int lastPointIndex)
	{
		float area = 0;
		float xCenter = 0;
		float yCenter = 0;
		float sharedArea;

		for (int i = 0; i <= lastPointIndex; i++)
		{
			// The modulo wraps the last vertex back to vertex 0, which closes the polygon.
			int k = (i + 1) % (lastPointIndex + 1);
			sharedArea = (points[i].x * points[k].y) - (points[k].x * points[i].y);
			area += sharedArea;
			xCenter += (points[i].x + points[k].x) * sharedArea;
			yCenter += (points[i].y + points[k].y) * sharedArea;
		}
		area *= 0.5f;
		xCenter *= 1 / (6 * area);
		yCenter *= 1 / (6 * area);

		return new Vector2(xCenter, yCenter);
	}
	/// <summary>
	/// A queued candidate: the piece, its distance to the nearer connected anchor, and that pair's
	/// anchor values to apply.
	/// </summary>
	public class HingeSliceObjectClass{
		public GameObject hingeObject;
		public float distance;
		public Vector2 hingeAnchor;
		public Vector2 hingeConnectedAnchor;
	}
}
