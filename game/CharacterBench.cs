using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * CharacterBench
 * Purpose: the bench that holds the character's own constructs. They are saved for the current
 * save under the key "character" as a ConstructionInfoList of snapped construct records, and
 * rebuilt under the bench's transform when a game is loaded.
 */
public class CharacterBench : WorkBench
{
	public static CharacterBench instance { get { return Singleton<CharacterBench>.instance; } }

	internal List<Construct> constructs = new List<Construct>();

	/// <summary>
	/// Run from PrimManager's reset table: the bench's constructs go back to the pool.
	/// </summary>
	public static void Reset()
	{
		foreach (Construct c in instance.constructs)
		{
			if (c != null)
			{
				c.Destroy();
				PatternsPool.Destroy(c.gameObject);
			}
		}
		instance.constructs.Clear();
	}

	public object SaveConstructsCallback()
	{
		List<ConstructInfoBase> infos = new List<ConstructInfoBase>();
		foreach (Construct c in constructs)
		{
			if (c != null)
				infos.Add(c.ConstructToInfoWithConstructConnection());
		}
		return new ConstructionInfoList() { infos = infos.ToArray() };
	}

	public IEnumerator LoadConstructs()
	{
		yield return StartCoroutine(PatternsSaveInterface.instance.RetreiveData("character", typeof(ConstructionInfoListBase), new PatternsSaveInterface.LoadCallback(LoadConstructsCallback), true));
	}

	private IEnumerator LoadConstructsCallback(object retreived)
	{
		ConstructionInfoList cil = retreived as ConstructionInfoList;
		if (cil == null || cil.infos == null)
		{
			Debug.Log("no character constructs");
			yield break;
		}

		foreach (ConstructInfoBase info in cil.infos)
		{
			ConstructInfoSnapped01 ci = info as ConstructInfoSnapped01;
			if (ci == null)
			{
				Debug.Log("UNKNOWN CONSTRUCT TYPE on character bench!");
				continue;
			}
			Construct c = Construct.ForPattern(ci);
			c.transform.parent = transform;
			c.transform.localPosition = Vector3.zero;
			c.transform.localRotation = Quaternion.identity;
			c.ToMesh();
			constructs.Add(c);
		}
		yield return 0;
	}
}
