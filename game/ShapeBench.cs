using UnityEngine;

// The bench where tiles are folded into shapes. primInHand is the tile or shape the player holds.
public class ShapeBench : WorkBench {
	public static ShapeBench instance { get { return Singleton<ShapeBench>.instance; } }

	public Prim primInHand;
}
