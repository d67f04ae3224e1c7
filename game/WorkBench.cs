using UnityEngine;

// The base of the benches the player builds at: what is equipped from the action bars, the quick
// button, and the effect of a tile edge welding into place.
public class WorkBench : MonoBehaviour {
	public ActionBarItem equippedItem { get; set; }
	public bool quickClicked;

	public Transform dropTileEffect;
	public string dropTileSound = "";

	// A construct can be mined once it stands in the world: not a stored pattern, not a master.
	public static bool IsReadyForMining(Construct c) {
		return !c.isPattern && !c.masterConstruct;
	}

	// Played on the middle of the edge, facing off the tile's face.
	public void PlayDropTileEffect(Tile tile, int edge) {
		Vector3 position = tile.GetMidPoint(edge);
		Vector3 normal = tile.GetNormalForBase().normalized;
		DestructionManager.TriggerFX(dropTileSound, dropTileEffect, position, normal, true);
	}
}
