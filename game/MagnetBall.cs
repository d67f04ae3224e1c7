using UnityEngine;

// A corner marker of a tile. Tile.Awake files the balls by order, so corner i of a tile is the
// ball whose order is i, wherever it sits among the children.
public class MagnetBall : MonoBehaviour {
	public int order;
}
