/*
 * Holds a serializable rectangle as min and max 2D corners.
 */
using System;
using UnityEngine;

[Serializable]
public class Boundary
{
		public Vector2 min=Vector2.zero;
		public Vector2 max=Vector2.zero;
}
