// Stand-in for the SpriteSlicer2D library, which can't be had here: a small working replacement,
// written from its callers, that cuts each sprite's PolygonCollider2D outline along the swipe.
using System.Collections.Generic;
using UnityEngine;

public static class SpriteSlicer2D {
	public static void SliceAllSprites(Vector2 worldStart, Vector2 worldEnd, bool destroySlicedObjects, ref List<SpriteSlicer2DSliceInfo> slices){
		SliceAllSprites (worldStart, worldEnd, destroySlicedObjects, ref slices, null);
	}

	/// <summary>
	/// Cuts in two every active object with a PolygonCollider2D and a Rigidbody2D whose tag is one of
	/// the names in tags, split at '|' (no tags: any), and whose outline the segment from worldStart
	/// to worldEnd crosses twice. Each cut object adds a slice info to slices, and is destroyed or left
	/// inactive. Pieces made by this call are not cut again in it.
	/// </summary>
	public static void SliceAllSprites(Vector2 worldStart, Vector2 worldEnd, bool destroySlicedObjects, ref List<SpriteSlicer2DSliceInfo> slices, string tags){
		List<string> tagList = new List<string> ();
		if (tags != null) {
			foreach (string tag in tags.Split ('|')) {
				tagList.Add (tag.Trim ());
			}
		}
		foreach (GameObject sprite in EngineHost.objects.ToArray ()) {
			PolygonCollider2D collider = sprite.GetComponent<PolygonCollider2D> ();
			Rigidbody2D body = sprite.GetComponent<Rigidbody2D> ();
			if (!sprite.activeSelf || collider == null || body == null || (tags != null && !tagList.Contains (sprite.tag))) {
				continue;
			}
			SpriteSlicer2DSliceInfo slice = Slice (sprite, collider.points, body.mass, worldStart, worldEnd);
			if (slice != null) {
				slices.Add (slice);
				if (destroySlicedObjects) {
					Object.Destroy (sprite);
				} else {
					sprite.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Works in the sprite's local space. Piece _1 runs from the first edge crossed to the second,
	/// piece _2 the rest of the way round; each gets the sprite's mass times its share of the area.
	/// </summary>
	static SpriteSlicer2DSliceInfo Slice(GameObject sprite, Vector2[] points, float mass, Vector2 worldStart, Vector2 worldEnd){
		Transform t = sprite.transform;
		Vector2 a = t.InverseTransformPoint (worldStart);
		Vector2 d = (Vector2)t.InverseTransformPoint (worldEnd) - a;
		List<int> edges = new List<int> ();
		List<float> along = new List<float> ();
		for (int i = 0; i < points.Length; i++) {
			Vector2 p = points [i];
			Vector2 e = points [(i + 1) % points.Length] - p;
			Vector2 w = p - a;
			float cross = d.x * e.y - d.y * e.x;
			if (cross == 0) {
				continue;
			}
			float s = (w.x * e.y - w.y * e.x) / cross;
			float u = (w.x * d.y - w.y * d.x) / cross;
			if (s >= 0 && s <= 1 && u >= 0 && u < 1) {
				edges.Add (i);
				along.Add (s);
			}
		}
		if (edges.Count != 2) {
			return null;
		}
		Vector2 first = a + d * along [0];
		Vector2 second = a + d * along [1];
		List<Vector2> outline1 = new List<Vector2> { first };
		for (int k = edges [0] + 1; k <= edges [1]; k++) {
			outline1.Add (points [k]);
		}
		outline1.Add (second);
		List<Vector2> outline2 = new List<Vector2> { second };
		for (int k = edges [1] + 1; k <= edges [0] + points.Length; k++) {
			outline2.Add (points [k % points.Length]);
		}
		outline2.Add (first);

		float whole = Area (points);
		SpriteSlicer2DSliceInfo slice = new SpriteSlicer2DSliceInfo ();
		slice.SlicedObject = sprite;
		slice.SliceEnterWorldPosition = t.TransformPoint (along [0] < along [1] ? first : second);
		slice.SliceExitWorldPosition = t.TransformPoint (along [0] < along [1] ? second : first);
		slice.ChildObjects.Add (MakePiece (sprite, "_1", outline1.ToArray (), mass * Area (outline1.ToArray ()) / whole));
		slice.ChildObjects.Add (MakePiece (sprite, "_2", outline2.ToArray (), mass * Area (outline2.ToArray ()) / whole));
		return slice;
	}

	static GameObject MakePiece(GameObject sprite, string suffix, Vector2[] outline, float mass){
		GameObject piece = new GameObject (sprite.name + suffix);
		piece.tag = sprite.tag;
		piece.transform.position = sprite.transform.position;
		piece.transform.localScale = sprite.transform.localScale;
		piece.AddComponent<PolygonCollider2D> ().points = outline;
		piece.AddComponent<Rigidbody2D> ().mass = mass;
		return piece;
	}

	/// <summary>Shoelace area, unsigned.</summary>
	static float Area(Vector2[] points){
		float sum = 0;
		for (int i = 0; i < points.Length; i++) {
			Vector2 p = points [i];
			Vector2 q = points [(i + 1) % points.Length];
			sum += p.x * q.y - q.x * p.y;
		}
		return System.Math.Abs (sum / 2);
	}
}
