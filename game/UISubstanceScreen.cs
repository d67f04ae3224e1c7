using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The screen listing the player's substances, one entry per substance type, each with
/// Replaceables keyed "SubstanceName", "SubstanceAmount" and "SubstanceChange".
/// </summary>
public class UISubstanceScreen : MonoBehaviour {
	public static UISubstanceScreen instance { get { return DisabledSingleton<UISubstanceScreen>.instance; } }

	// Indexed by Substance.Index.
	public Transform[] substanceEntries;

	public static void ToggleDisplay() {
		Util.SetActive(instance.gameObject, !instance.gameObject.active);
	}

	/// <summary>
	/// Writes every entry's name and amount from the player's inventory. With hideEmpty, entries of
	/// substances the player has none of are hidden.
	/// </summary>
	public void UpdateSubstanceButtons( bool hideEmpty ) {
		int[] amount = PrimManager.instance.playerSubstanceInventory.amount;
		for(int i = 0; i < substanceEntries.Length && i < amount.Length; ++i) {
			Dictionary<string, object> replacements = new Dictionary<string, object>();
			replacements["SubstanceName"] = Substance.Name((Substance.Type)i);
			replacements["SubstanceAmount"] = amount[i].ToString();
			Util.DoReplacements(substanceEntries[i], replacements);
			Util.SetActive(substanceEntries[i].gameObject, !hideEmpty || amount[i] > 0);
		}
	}

	/// <summary>
	/// Shows a change of one substance as "+3" or "-2" on its entry, with its new amount.
	/// </summary>
	public void UpdateSubstanceCount( Substance.Type substance, int change ) {
		int index = Substance.Index(substance);
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["SubstanceChange"] = (change > 0 ? "+" : "") + change.ToString();
		replacements["SubstanceAmount"] = PrimManager.instance.playerSubstanceInventory.amount[index].ToString();
		Util.DoReplacements(substanceEntries[index], replacements);
	}
}
