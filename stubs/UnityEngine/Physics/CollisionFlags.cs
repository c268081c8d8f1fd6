// Stand-in for the engine's CollisionFlags.
namespace UnityEngine
{
	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
}
