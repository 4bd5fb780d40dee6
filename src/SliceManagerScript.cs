/*
 * Counts mouse swipes that cut any sprite, up to numberOfMoves, calling the slicer without a tag
 * argument. Each successful cut updates the lblMoves label, publishes the count to
 * PointObjectCollisionScript.nMoves and plays the sound. It also drives
 * PlayGuideScript.isLineAllowed, which is set to true at start and cleared after the first cut
 * that slices something. When the moves run out, levels up to 3 show a restart hint a single time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SliceManagerScript : MonoBehaviour
{
	public int numberOfMoves=1;
	private Vector3 mouseStartPosition;
	private bool mousePressed;
	private int sliceCounter ;
	private bool isMovesMessageUpdated;
	private GameObject lblMoves;
	private GameObject lblMovesMessage;

	private AudioSource aSource;
	void Awake(){
		aSource = GetComponent<AudioSource> ();
	}

	// Use this for initialization
	void Start ()
	{
		PointObjectCollisionScript.countCollision =0;

		PointObjectCollisionScript.nMoves = 0;
		sliceCounter = 0;
			
		// Re-enables the guide line for each scene start.
		PlayGuideScript.isLineAllowed = true;

		lblMoves = GameObject.Find ("lblMoves");
		lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sliceCounter < numberOfMoves) {
			var currentMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			if (Input.GetMouseButton (0)) {
				
				if (!mousePressed) {
					// The press start is captured only on the first pressed frame, so the cut
					// spans from press to release.
					mouseStartPosition = currentMousePosition;
				}
				
				mousePressed = true;
			}
			else {
				if (mousePressed) {
					var slices = new List<SpriteSlicer2DSliceInfo> ();
					SpriteSlicer2D.SliceAllSprites (mouseStartPosition, currentMousePosition, true, ref slices);
					
					mousePressed = false;

					// An empty result does not count as a move.
					if (slices.Count > 0) {

						// After the first real cut the guide line stays disabled for the rest of
						// the scene.
						PlayGuideScript.isLineAllowed = false;

						sliceCounter++;

						lblMoves = GameObject.Find ("lblMoves");
						lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();

						PointObjectCollisionScript.nMoves = sliceCounter;

						aSource.Play ();
					}
				}
			}
		} else {
			// isMovesMessageUpdated keeps the label write to a single frame.
			if(sliceCounter == numberOfMoves && isMovesMessageUpdated==false){
				isMovesMessageUpdated =true;
				if(SceneControlManager.currentLevel <= 3){
					lblMovesMessage = GameObject.Find("lblMovesMessage");
					lblMovesMessage.GetComponent<Text>().text= "Tap on right top corner to restart!";
				}
			}
		} 


	}



}
