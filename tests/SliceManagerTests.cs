using UnityEngine;
using Xunit;

public class SliceManagerTests {
	[Fact]
	public void SwipeCutsEverySpriteCrossedAndCountsAMove(){
		SliceManagerScript manager = Level.Load<SliceManagerScript> (3);
		manager.numberOfMoves = 2;
		// Box spans -1 to 1 on both axes with mass 1; the cut at y 0 gives Box_1 the upper half of
		// the area, so its mass is 0.5.
		Level.Sprite ("Box", "Untagged", -1, -1, 1, 1);
		Level.Swipe (-3, 0, 3, 0);
		Assert.Null (GameObject.Find ("Box"));
		Assert.Equal (0.5f, GameObject.Find ("Box_1").GetComponent<Rigidbody2D> ().mass, 3);
		Assert.NotNull (GameObject.Find ("Box_2"));
		Assert.Equal ("1 / 2", Level.Text ("lblMoves"));
		Assert.Equal (1, PointObjectCollisionScript.nMoves);
		Assert.False (PlayGuideScript.isLineAllowed);
		Assert.True (manager.GetComponent<AudioSource> ().isPlaying);

		// This line passes above both halves, so it cuts nothing and must not count a move.
		Level.Swipe (-3, 5, 3, 5);
		Assert.Equal ("1 / 2", Level.Text ("lblMoves"));
		Assert.Equal ("", Level.Text ("lblMovesMessage"));

		Level.Swipe (0, -3, 0, 3);
		Assert.Equal ("2 / 2", Level.Text ("lblMoves"));
		// Counted before the third swipe: with both moves used, that swipe must add no pieces, and
		// level 3 shows the restart hint.
		int count = EngineHost.objects.Count;
		Level.Swipe (-3, 0.5f, 3, 0.5f);
		Assert.Equal (count, EngineHost.objects.Count);
		Assert.Equal ("Tap on right top corner to restart!", Level.Text ("lblMovesMessage"));
	}

	[Fact]
	public void RestartHintIsNotShownPastLevelThree(){
		Level.Load<SliceManagerScript> (4);
		Level.Sprite ("Box", "Untagged", -1, -1, 1, 1);
		// With the manager's default of one move the label reads 1 / 1; even after a further
		// frame, level 4 leaves the message empty.
		Level.Swipe (-3, 0, 3, 0);
		EngineHost.RunFrame ();
		Assert.Equal ("1 / 1", Level.Text ("lblMoves"));
		Assert.Equal ("", Level.Text ("lblMovesMessage"));
	}

	[Fact]
	public void TagManagerCutsOnlySliceObjects(){
		// Both sprites straddle y 0, so only their tags decide which one is cut.
		Level.Load<SliceManagerBasedOnTagScript> (5);
		Level.Sprite ("Fruit", "sliceObject", -2, -1, -1, 1);
		Level.Sprite ("Stone", "Untagged", 1, -1, 2, 1);
		Level.Swipe (-3, 0, 3, 0);
		Assert.Null (GameObject.Find ("Fruit"));
		Assert.NotNull (GameObject.Find ("Fruit_1"));
		Assert.NotNull (GameObject.Find ("Stone"));
		Assert.Null (GameObject.Find ("Stone_1"));
		Assert.Equal ("1 / 1", Level.Text ("lblMoves"));
	}

	/// <summary>
	/// A rope 0.2 wide from y 0 to 4, centred on x, with one hinge per connected anchor, each
	/// anchored at the rope's top and given a motor and limits that the pieces' joints are compared
	/// with.
	/// </summary>
	static GameObject Rope(string name, float x, params Vector2[] connectedAnchors){
		GameObject rope = Level.Sprite (name, "hingeObject", x - 0.1f, 0, x + 0.1f, 4);
		foreach (Vector2 connectedAnchor in connectedAnchors) {
			HingeJoint2D joint = rope.AddComponent<HingeJoint2D> ();
			joint.anchor = new Vector2 (0, 4);
			joint.connectedAnchor = connectedAnchor;
			joint.motor = new JointMotor2D { motorSpeed = 30, maxMotorTorque = 10 };
			joint.useMotor = true;
			joint.limits = new JointAngleLimits2D { min = -45, max = 45 };
			joint.useLimits = true;
		}
		return rope;
	}

	[Fact]
	public void RopePieceNearestItsJointIsRehinged(){
		Level.Load<SliceManagerHingeJointScriptNew> (27);
		GameObject rope = Rope ("Rope", 0, new Vector2 (0, 4));
		// The cut at y 2 makes Rope_1 the upper half, which holds the joint point, so only it is
		// expected to get a copied joint, plus the CustomLevelScript2 marker on level 27.
		Level.Swipe (-3, 2, 3, 2);
		Assert.False (rope.activeSelf);
		HingeJoint2D joint = GameObject.Find ("Rope_1").GetComponent<HingeJoint2D> ();
		Assert.Equal (4, joint.anchor.y);
		Assert.Equal (4, joint.connectedAnchor.y);
		Assert.Equal (30, joint.motor.motorSpeed);
		Assert.True (joint.useMotor);
		Assert.Equal (45, joint.limits.max);
		Assert.True (joint.useLimits);
		Assert.True (joint.enableCollision);
		Assert.NotNull (GameObject.Find ("Rope_1").GetComponent<CustomLevelScript2> ());
		Assert.Null (GameObject.Find ("Rope_2").GetComponent<HingeJoint2D> ());
	}

	[Fact]
	public void RopeWithTwoJointsHingesEachPieceToTheNearerAndNarrowsIt(){
		SliceManagerHingeJointScriptNew manager = Level.Load<SliceManagerHingeJointScriptNew> (5);
		// The test expects each piece to be hinged to the nearer connected anchor and, with
		// fallingAdjustment on, its x scale reduced by 0.017 for the upper piece and by 0.002 for
		// the lower one.
		manager.fallingAdjustment = true;
		Rope ("Rope", 0, new Vector2 (0, 4), new Vector2 (0, 0));
		Level.Swipe (-3, 1, 3, 1);
		GameObject upper = GameObject.Find ("Rope_1");
		GameObject lower = GameObject.Find ("Rope_2");
		Assert.Equal (4, upper.GetComponent<HingeJoint2D> ().connectedAnchor.y);
		Assert.Equal (0, lower.GetComponent<HingeJoint2D> ().connectedAnchor.y);
		Assert.Equal (1 - 0.017f, upper.transform.localScale.x, 4);
		Assert.Equal (1 - 0.002f, lower.transform.localScale.x, 4);
		Assert.Null (upper.GetComponent<CustomLevelScript2> ());
	}

	[Fact]
	public void PieceOfAPieceFindsItsParentsJoint(){
		SliceManagerHingeJointScriptNew manager = Level.Load<SliceManagerHingeJointScriptNew> (5);
		manager.numberOfMoves = 2;
		Rope ("Rope", 0, new Vector2 (0, 4));
		// The second cut at y 3 splits Rope_1, which spans y 2 to 4; only its upper part,
		// Rope_1_1, should carry a joint.
		Level.Swipe (-3, 2, 3, 2);
		Level.Swipe (-3, 3, 3, 3);
		Assert.NotNull (GameObject.Find ("Rope_1_1").GetComponent<HingeJoint2D> ());
		Assert.Null (GameObject.Find ("Rope_1_2").GetComponent<HingeJoint2D> ());
	}

	[Fact]
	public void TwoAnchorManagerHingesTheFirstTwoPiecesThenOnlyTheNearest(){
		SliceManager_HingeJointScript manager = Level.Load<SliceManager_HingeJointScript> (5);
		manager.numberOfMoves = 2;
		manager.anchor1 = new Vector2 (0, 1);
		manager.connectedAnchor1 = new Vector2 (0, 4);
		manager.anchor2 = new Vector2 (0, -1);
		manager.connectedAnchor2 = new Vector2 (0, 0);
		Level.Sprite ("Rope", "hingeObject", -0.1f, 0, 0.1f, 4);
		// The first cut hinges both pieces: the upper one with anchor1 and the lower one with
		// anchor2.
		Level.Swipe (-3, 2, 3, 2);
		Assert.Equal (1, GameObject.Find ("Rope_1").GetComponent<HingeJoint2D> ().anchor.y);
		Assert.Equal (-1, GameObject.Find ("Rope_2").GetComponent<HingeJoint2D> ().anchor.y);

		Level.Sprite ("Chain", "hingeObject", 2.9f, 0, 3.1f, 4);
		// This swipe spans x 2 to 4, so it crosses only the chain; only its upper piece, Chain_1,
		// is expected to get a joint, and this uses the last move.
		Level.Swipe (2, 3, 4, 3);
		Assert.Equal (1, GameObject.Find ("Chain_1").GetComponent<HingeJoint2D> ().anchor.y);
		Assert.Null (GameObject.Find ("Chain_2").GetComponent<HingeJoint2D> ());
		Assert.Equal ("2 / 2", Level.Text ("lblMoves"));
	}

	[Fact]
	public void CentroidOfTheUnitSquareIsItsMiddle(){
		Vector2 c = SliceManager_HingeJointScript.CalculateCentroid (new Vector2[] { new Vector2 (0, 0), new Vector2 (1, 0), new Vector2 (1, 1), new Vector2 (0, 1) }, 3);
		Assert.Equal (0.5f, c.x, 5);
		Assert.Equal (0.5f, c.y, 5);
	}

	[Fact]
	public void EarlierTwoAnchorManagerHingesTheFirstPieceThenOnlyTheNearer(){
		SliceManager_HingeJointScriptBackup manager = Level.Load<SliceManager_HingeJointScriptBackup> (5);
		manager.numberOfMoves = 2;
		manager.anchor1 = new Vector2 (0, 4);
		manager.anchor2 = new Vector2 (0, 0);
		manager.transform.position = new Vector3 (0, 3, 0);
		Level.Sprite ("Rope", "hingeObject", -0.1f, 0, 0.1f, 4);
		Level.Swipe (-3, 2, 3, 2);
		Assert.Equal (4, GameObject.Find ("Rope_1").GetComponent<HingeJoint2D> ().anchor.y);
		Assert.Equal (0, GameObject.Find ("Rope_2").GetComponent<HingeJoint2D> ().anchor.y);

		Level.Sprite ("Chain", "hingeObject", 2.9f, 0, 3.1f, 4);
		// The cut at y 1 leaves Chain_1 from y 1 to 4 and Chain_2 from 0 to 1; only Chain_2 is
		// expected to get a joint, with anchor2.
		Level.Swipe (2, 1, 4, 1);
		Assert.Null (GameObject.Find ("Chain_1").GetComponent<HingeJoint2D> ());
		Assert.Equal (0, GameObject.Find ("Chain_2").GetComponent<HingeJoint2D> ().anchor.y);
	}
}
