/*
 * Handles swipe slicing like the other slice managers, then reattaches the cut pieces to hinge
 * joints. Each child piece tagged hingeObject or hingeObject1 is matched by name to the existing
 * HingeJoint2D objects. A piece with several matching joints is hinged at once, copying the
 * settings of the nearest joint. Pieces with exactly one matching joint are collected per slice,
 * and only the one closest to its joint is hinged. Move counting, the label and the sound follow
 * the same steps as the other managers.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class SliceManagerHingeJointScriptNew : MonoBehaviour {

	public int numberOfMoves=1;
	/// <summary>
	/// The value "none" selects the untagged slicing call; any other value is used as a tag
	/// argument to the slicer.
	/// </summary>
	public string sliceTag="none";
	Vector3 mouseStartPosition;
	bool mousePressed;
	int sliceCounter ;
	/// <summary>
	/// When true, hinged pieces that have a heavier Rigidbody2D get their width narrowed further.
	/// </summary>
	public bool fallingAdjustment;

	GameObject lblMoves;

	private AudioSource aSource;

	void Awake(){
		aSource = GetComponent<AudioSource> ();
	}

	// Use this for initialization
	void Start () {
		PointObjectCollisionScript.countCollision = 0;
		PointObjectCollisionScript.nMoves = 0;
		sliceCounter = 0;
		lblMoves = GameObject.Find ("lblMoves");
		lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		if (sliceCounter < numberOfMoves) {
			var currentMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (Input.GetMouseButton (0)) {
				
				if (mousePressed == false) {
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
							// Holds the candidates of this slice whose name matched exactly one
							// joint.
							List<HingeSliceObjectClass> minSliceDistance= new List<HingeSliceObjectClass>();
							
							for (int i=0; i< slices[k].ChildObjects.Count; i++) {
								GameObject g=slices[k].ChildObjects[i];
								if(g.tag == "hingeObject" || g.tag == "hingeObject1"){
									
									//logic to find hinge joint based on object name
									string[] name= g.name.Split (new char[] {'_'});
									// Rebuilds the parent name by dropping the last underscore
									// segment: "Rope_A_2" becomes "Rope_A". A name with no
									// underscore gives an empty string.
									string parentName=string.Empty;
									for(int j=0;j<name.Length-1;j++){
										if(j>0){
											parentName=parentName+"_";
										}
										parentName=parentName+ name[j];
									}
									
									// Resources.FindObjectsOfTypeAll also returns inactive
									// objects, so disabled joints can match as well.
									HingeJoint2D[] objects = Resources.FindObjectsOfTypeAll<HingeJoint2D> ();
									
									List<HingeSliceObjectClass> commonHingeObject= new List<HingeSliceObjectClass>();
									//Find nearest hinge joint
									PolygonCollider2D outerPoly=g.GetComponent<PolygonCollider2D>();
									for ( int j = 0; j < objects.Length; j++ ) {
										if(objects[j].name==parentName.Trim())
										{
											HingeSliceObjectClass hingeSlice= new HingeSliceObjectClass();
											// The distance runs from the joint's connectedAnchor
											// to the center of the piece's collider bounds, so the
											// nearest joint wins.
											hingeSlice.distance=Vector2.Distance(objects[j].connectedAnchor,outerPoly.bounds.center); 
											hingeSlice.hingeObject=g;
											
											hingeSlice.hingeParentObject=objects[j];
											commonHingeObject.Add(hingeSlice);
											
										}
									}
									Debug.Log("parent name : "+ parentName + "  ,,object name : "+ g.name+ " ,hingeCount :"+ commonHingeObject.Count);
									// With more than one matching joint, this piece is hinged
									// immediately and never enters minSliceDistance. With exactly
									// one match, the piece is deferred to the per-slice comparison
									// below.
									if(commonHingeObject.Count >1){
										
										int minIndex=0;
										float distance=commonHingeObject[0].distance;
										
										for(int m=0;m< commonHingeObject.Count;m++ ){
											// The strict less-than keeps the earliest candidate on
											// ties.
											if(commonHingeObject[m].distance < distance){
												distance=commonHingeObject[m].distance;
												minIndex=m;
											}
										}
										// The new joint copies anchor, connectedAnchor, motor and
										// limits from the chosen scene joint, and enableCollision
										// is forced to true.
										g.AddComponent<HingeJoint2D> ();
										
										g.GetComponent<HingeJoint2D> ().anchor =commonHingeObject[minIndex].hingeParentObject.anchor;
										g.GetComponent<HingeJoint2D> ().connectedAnchor = commonHingeObject[minIndex].hingeParentObject.connectedAnchor;
										g.GetComponent<HingeJoint2D> ().enableCollision= true;
										g.GetComponent<HingeJoint2D> ().motor= commonHingeObject[minIndex].hingeParentObject.motor;
										g.GetComponent<HingeJoint2D> ().useMotor= commonHingeObject[minIndex].hingeParentObject.useMotor;
										g.GetComponent<HingeJoint2D> ().limits= commonHingeObject[minIndex].hingeParentObject.limits;
										g.GetComponent<HingeJoint2D> ().useLimits = commonHingeObject[minIndex].hingeParentObject.useLimits;
										
										Vector3 v=g.GetComponent<Transform>().localScale;
										// Narrows the piece in x: a scale of 1.0 becomes 0.998.
										// With fallingAdjustment on and a mass above 0.44 it
										// becomes 0.983.
										v.x=v.x - 0.002f;
										if(fallingAdjustment){
											Rigidbody2D rb2d= g.GetComponent<Rigidbody2D>();
											
											if(rb2d.mass > 0.44){
												v.x=v.x - 0.015f;
											}
											
										}
										g.GetComponent<Transform>().localScale=v;
										
									}else if(commonHingeObject.Count>0){
										minSliceDistance.Add(commonHingeObject[0]);
									}
								}
								
							}
							
							// Among the single-match pieces of this slice, only the nearest is
							// rehinged and the rest stay unjointed. For distances 1.2, 0.4 and
							// 0.9, index 1 is chosen.
							if(minSliceDistance.Count > 0){
								int minIndex1=0;
								float distance1=minSliceDistance[0].distance;
								
								for(int m=0;m<minSliceDistance.Count;m++ ){
									if(minSliceDistance[m].distance < distance1){
										distance1=minSliceDistance[m].distance;
										minIndex1=m;
									}
								}
								
								GameObject hingeObject=minSliceDistance[minIndex1].hingeObject;
								// This branch copies the joint settings but leaves the scale
								// unchanged, unlike the multi-match branch.
								hingeObject.AddComponent<HingeJoint2D> ();
								
								hingeObject.GetComponent<HingeJoint2D> ().anchor =minSliceDistance[minIndex1].hingeParentObject.anchor;
								hingeObject.GetComponent<HingeJoint2D> ().connectedAnchor = minSliceDistance[minIndex1].hingeParentObject.connectedAnchor;
								hingeObject.GetComponent<HingeJoint2D> ().enableCollision= true;
								hingeObject.GetComponent<HingeJoint2D> ().motor= minSliceDistance[minIndex1].hingeParentObject.motor;
								hingeObject.GetComponent<HingeJoint2D> ().useMotor= minSliceDistance[minIndex1].hingeParentObject.useMotor;
								hingeObject.GetComponent<HingeJoint2D>().limits= minSliceDistance[minIndex1].hingeParentObject.limits;
								hingeObject.GetComponent<HingeJoint2D>().useLimits = minSliceDistance[minIndex1].hingeParentObject.useLimits;

								//-----------Level 27    adding custom behavior --------------
								// Level 27 adds CustomLevelScript2 to the rehinged piece.
								if(SceneControlManager.currentLevel == 27)
								{
									hingeObject.AddComponent<CustomLevelScript2>();
								}
							}
						}

						lblMoves = GameObject.Find ("lblMoves");
						lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();

						// Lets PointObjectCollisionScript see how many moves have been used.
						PointObjectCollisionScript.nMoves = sliceCounter;

						aSource.Play ();
					}
				}
			}
		}
	}
	/// <summary>
	/// One candidate pairing: a cut piece, its distance to a joint, and the scene joint whose
	/// settings would be copied.
	/// </summary>
	public class HingeSliceObjectClass{
		public GameObject hingeObject;
		public float distance;
		public HingeJoint2D hingeParentObject;
	}
}
