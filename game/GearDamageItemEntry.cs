using System;
using UnityEngine;

// One row of the gear table: a tool of one type made of one substance, what it deals and what each
// substance takes out of it per hit.
[Serializable]
public class GearDamageItemEntry : ManagedEntry {
	public GearTypes type;
	public Substance.Type substance;
	// Both start null; an entry without a prefab is not made into a GearItem.
	[RequireType(typeof(Transform))] public AssetManagerRef prefabItem;
	[RequireType(typeof(MUITextureAsset))] public AssetManagerRef icon;
	// Damage dealt per hit, before the substance's mineability scales it.
	public float damage;
	// Clips played by GearAnim while mining with this tool.
	public string startAnim = string.Empty;
	public string loopAnim = string.Empty;
	public string endAnim = string.Empty;
	// Durability lost per hit on each substance, by substance index.
	public float DUR_00_ETERNIUM;
	public float DUR_01_CLAY_TILE;
	public float DUR_02_STONE;
	public float DUR_03_COPPER;
	public float DUR_04_CRYSTAL01;
	public float DUR_05_COPPER_ORE;
	public float DUR_06_CLAY;
	public float DUR_07_SOIL;
	public float DUR_08_SHELL;
	public float DUR_09_BONESTONE;
	public float DUR_10_JASPER;
	public float DUR_11_CORALWOOD;
	public float DUR_12_MOSS;
	public float DUR_13_NAK;
	public float DUR_14_LIMEWOOD;
	public float DUR_15_SAND;
	public float DUR_16_STARENE;
	public float DUR_17_GYPSUM;
	public float DUR_18_BROWNSTONE;
	public float DUR_19_SANDSTONE;
	public float DUR_20_SPINEWOOD;
}
