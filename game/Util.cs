using UnityEngine;

public static class Util
{
	// An angle in degrees brought into -180..180.
	public static float ClampAngle180(float angle)
	{
		angle %= 360f;
		if (angle > 180f) angle -= 360f;
		else if (angle < -180f) angle += 360f;
		return angle;
	}

	public static void DrawCross(Vector3 pos, Color color)
	{
		const float size = 0.05f;
		Debug.DrawLine(pos - Vector3.right * size, pos + Vector3.right * size, color);
		Debug.DrawLine(pos - Vector3.up * size, pos + Vector3.up * size, color);
		Debug.DrawLine(pos - Vector3.forward * size, pos + Vector3.forward * size, color);
	}

	public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 planeNormal)
	{
		return v - Vector3.Project(v, planeNormal);
	}

	// Searches every loaded object, inactive ones included.
	public static Object FindExpensivelyObjectOfType(System.Type type)
	{
		Object[] found = Resources.FindObjectsOfTypeAll(type);
		return found.Length > 0 ? found[0] : null;
	}

	public static Object ResourcesLoad(string path, System.Type type)
	{
		return Resources.Load(path, type);
	}

	public static void SetActive(GameObject go, bool active)
	{
		SetActive(go, active, false);
	}

	// With recursive, the children are switched too.
	public static void SetActive(GameObject go, bool active, bool recursive)
	{
		if (recursive)
		{
			foreach (Transform child in go.transform) SetActive(child.gameObject, active, true);
		}
		go.SetActive(active);
	}

	// Hands each value to the Replaceables under root (inactive ones and root's own included)
	// whose replacementKey names it.
	public static void DoReplacements(Transform root, System.Collections.Generic.Dictionary<string, object> replacements)
	{
		foreach (Replaceable r in root.GetComponentsInChildren<Replaceable>(true))
		{
			object replacement;
			if (r.replacementKey != null && replacements.TryGetValue(r.replacementKey, out replacement))
				r.Replace(r.replacementKey, replacement);
		}
	}
}
