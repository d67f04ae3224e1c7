using System.Collections;
using UnityEngine;

/*
 * ArtConstructManager
 * Purpose: loads the scene (art) pattern inventory that WorldEditManager.SaveScenePatternInventory
 * writes through PrimManager.SaveScenePatterns under "instanced_patterns", back into
 * PrimManager.scenePatternInventory as hidden constructs.
 */
public static class ArtConstructManager
{
	private static GameObject scenePatternParent;

	/// <summary>
	/// With replace set, the scene patterns held now are dropped first; otherwise the loaded ones
	/// are added after them.
	/// </summary>
	public static void LoadPatternInventory(bool replace)
	{
		if (replace)
			ClearPatternInventory();

		PrimManager.instance.StartCoroutine(PatternsSaveInterface.instance.RetreiveData("instanced_patterns", typeof(PatternInventoryInfoList), new PatternsSaveInterface.LoadCallback(LoadPatternInventoryCallback)));
	}

	private static void ClearPatternInventory()
	{
		foreach (ConstructBase cb in PrimManager.instance.scenePatternInventory)
		{
			Construct construct = cb as Construct;
			if (construct != null)
			{
				construct.Destroy();
				PatternsPool.Destroy(construct.gameObject);
			}
		}
		PrimManager.instance.scenePatternInventory.Clear();
	}

	private static IEnumerator LoadPatternInventoryCallback(object retreived)
	{
		PatternInventoryInfoList pil = retreived as PatternInventoryInfoList;
		if (pil == null || pil.infos == null)
		{
			Debug.Log("no scene patterns");
			yield break;
		}

		if (scenePatternParent == null)
			scenePatternParent = new GameObject("Scene Pattern Inventory");

		foreach (PatternInventoryInfo info in pil.infos)
		{
			// Entries saved for an empty or non-construct slot have no construct record.
			if (info.constructInfo == null)
				continue;

			Construct c = Construct.ForPattern(info.constructInfo);
			c.collider.enabled = false;
			c.transform.parent = scenePatternParent.transform;
			c.ToMesh();
			Util.SetActive(c.gameObject, false);
			PrimManager.instance.scenePatternInventory.Add(c);
		}
		Debug.Log("loaded " + PrimManager.instance.scenePatternInventory.Count + " scene patterns");
	}
}
