/*
 * Serializable per-level settings: the shape to activate and the score target.
 */
using System;
using UnityEngine;

namespace ThreeSixty {
	[Serializable]
	public class ThreeSixtyLevel {

		public ShapeType shapeType;
		public int targetScore;
	}
}
