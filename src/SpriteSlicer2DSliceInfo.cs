/*
 * Holds the result of slicing one sprite: the sprite's object, the world points where the cut
 * enters and exits it, and the pieces produced.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteSlicer2DSliceInfo  {
  	// Public variables

    public GameObject SlicedObject { get; set; }
	public Vector2 SliceEnterWorldPosition { get; set; } 
	public Vector2 SliceExitWorldPosition { get; set; } 
    private List<GameObject> m_ChildObjects = new List<GameObject>();

	// Public properties
    public List<GameObject> ChildObjects
    {
        get { return m_ChildObjects; }
        set { m_ChildObjects = value; }
    }

}
