using UnityEngine;

// The bench screen: its tile buttons and the bench it drives.
public class UIWorkBench : MonoBehaviour {
	public static UIWorkBench instance { get { return DisabledSingleton<UIWorkBench>.instance; } }

	public WorkBench workBench;
	// One button per tile type, in Tile.TYPE order.
	public MUIButton[] tileButtons;

	// Binds the world bench when none is set, and shows the tile buttons only while the player has
	// substance to lay a tile with (a tile costs one unit).
	public void SetUpButtons() {
		if (workBench == null) {
			workBench = WorldConstructionBench.instance;
		}
		Substance.Type sub = WorldConstructionBench.instance.activeBuildSubstance;
		int amount = PrimManager.instance.playerSubstanceInventory.amount[Substance.Index(sub)];
		bool canLay = amount > 0 || WorldEditManager.instance.inArtEditMode;
		if (tileButtons == null) {
			return;
		}
		for (int i = 0; i < tileButtons.Length; i++) {
			if (tileButtons[i] != null) {
				Util.SetActive(tileButtons[i].gameObject, canLay);
			}
		}
	}
}
