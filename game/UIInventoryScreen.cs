using UnityEngine;

/// <summary>
/// The inventory screen: a page of slot buttons showing the shapes and tiles of the player's
/// inventory bar as small meshes. Hovering a slot marks it as the HUD's drop target, so a quick
/// slot dragged onto the inventory knows where it was dropped.
/// </summary>
public class UIInventoryScreen : MonoBehaviour {
	public static UIInventoryScreen instance { get { return DisabledSingleton<UIInventoryScreen>.instance; } }

	// The bar of ActionBars that holds the shape and tile inventory.
	private const int INVENTORY_BAR = 1;

	// Each slot has a child "PrimitiveMesh" with a MeshFilter and a renderer for its icon.
	public MUIButton[] inventorySlots;
	// Factor a quick slot's icon grows by while hovered.
	public float shapeMouseOverSize = 1.5f;
	// Largest side of a slot icon, in the slot's local units.
	public float iconSize = 0.5f;
	[HideInInspector]
	public bool weAreReadyForPatternEditor;

	/// <summary>
	/// Wires the slots to the inventory bar, slot i to its slot i, and with rebuildIcons loads each
	/// slot's icon again from the bar. The pattern editor can be opened once this has run.
	/// </summary>
	public void CreatePrimUI( bool rebuildIcons ) {
		int barLength = ActionBars.instance.GetBarLength(INVENTORY_BAR);
		for(int i = 0; i < inventorySlots.Length; ++i) {
			MUIButton slot = inventorySlots[i];
			slot.SetCustomData("inventory" + i);
			slot.SetMouseOverCallback(new MUIMouseOverCallback(MouseOverSlot));
			slot.SetMouseLeaveCallback(new MUIMouseLeaveCallback(MouseLeaveSlot));

			if(rebuildIcons) {
				MeshFilter icon = slot.transform.Find("PrimitiveMesh").GetComponent<MeshFilter>();
				icon.mesh.Clear();
				if(i < barLength) {
					LoadIcon(icon, ActionBars.instance.GetItemInSlot(INVENTORY_BAR, i));
				}
			}
		}
		weAreReadyForPatternEditor = true;
	}

	// A shape shows its template's mesh; a tile shows a pooled tile's mesh, the tile going back to
	// the pool at once. The mesh is centred on the slot and scaled to iconSize.
	private void LoadIcon( MeshFilter icon, ActionBarItem item ) {
		Mesh mesh;
		Material material;
		if(item.itemType == ActionBarItem.ActionBarItemType.SHAPE) {
			Shape shape = (Shape)PrimManager.instance.GetPrimTemplate(item.indexForType);
			if(shape == null) return;
			mesh = shape.mMeshFilter.mesh;
			material = PrimManager.instance.uberMaterial;
		} else if(item.itemType == ActionBarItem.ActionBarItemType.TILE) {
			Tile tile = PrimManager.instance.GetTileOfType(PrimManager.GetTileTypeFromPrimIndex((byte)item.indexForType), true, WorldConstructionBench.instance.activeBuildSubstance);
			mesh = tile.GetMeshFilter().mesh;
			material = tile.baseMat;
			Pool.Destroy(tile.gameObject);
		} else {
			return;
		}

		icon.mesh = mesh;
		icon.renderer.sharedMaterial = material;
		Bounds b = mesh.bounds;
		float scale = iconSize / Mathf.Max(new float[] { b.size.x, b.size.y, b.size.z });
		icon.transform.localRotation = Quaternion.identity;
		icon.transform.localScale = Vector3.one * scale;
		icon.transform.localPosition = -b.center * scale;
	}

	private void MouseOverSlot( MUIElement elem ) {
		UIInGameHud.instance.swappedShapeButton = elem;
	}

	private void MouseLeaveSlot( MUIElement elem ) {
		if(UIInGameHud.instance.swappedShapeButton == elem) {
			UIInGameHud.instance.swappedShapeButton = null;
		}
	}
}
