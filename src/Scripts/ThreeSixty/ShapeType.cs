/*
 * Lists the four shapes a ThreeSixty value can take, Circle to Heptagon.
 */
namespace ThreeSixty {
	public enum ShapeType {
		Circle,
		Pentgon,
		Hexagon,
		Heptagon
	}
}
