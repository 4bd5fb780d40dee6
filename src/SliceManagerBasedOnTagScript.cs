/*
 * Counts mouse swipes that cut sprites, up to numberOfMoves, passing the tag "sliceObject" to the
 * slicer. A press records the start point and the release slices along the line from there. A cut
 * that produces slices increments the counter, refreshes the lblMoves label, publishes the count
 * to PointObjectCollisionScript.nMoves and plays the attached sound. Start resets the shared
 * static counters for the scene. Once the moves are used up, a restart hint is shown a single time
 * on levels up to 3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SliceManagerBasedOnTagScript : MonoBehaviour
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
		PointObjectCollisionScript.countCollision = 0;
		PointObjectCollisionScript.nMoves = 0;
		sliceCounter = 0;

		lblMoves = GameObject.Find ("lblMoves");
		lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sliceCounter < numberOfMoves) {
			var currentMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			
			if (Input.GetMouseButton (0)) {
				
				// The start point is captured only on the first frame of a press; later held
				// frames keep it.
				if (!mousePressed) {
					mouseStartPosition = currentMousePosition;
				}
				
				mousePressed = true;
			}
			else {
				if (mousePressed) {
					var slices = new List<SpriteSlicer2DSliceInfo> ();
					SpriteSlicer2D.SliceAllSprites (mouseStartPosition, currentMousePosition, true, ref slices,"sliceObject");
					
					mousePressed = false;

					// A release that cuts nothing does not consume a move.
					if (slices.Count > 0) {
						sliceCounter++;

						lblMoves = GameObject.Find ("lblMoves");
						lblMoves.GetComponent<Text> ().text = sliceCounter.ToString () + " / " + numberOfMoves.ToString ();

						PointObjectCollisionScript.nMoves = sliceCounter;

						aSource.Play ();
					}
				}
			}
		} else {
			// The flag limits this to a single run. A currentLevel of 0, which is its value before
			// any next-level button click, also passes the check at or below 3.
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
