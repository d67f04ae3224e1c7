/*
 * Exposes the scene's ParentOfDisabled through Singleton, giving DisabledSingleton a root to
 * search.
 */
using UnityEngine;

public class ParentOfDisabled : MonoBehaviour {
	
	public static ParentOfDisabled instance
	{
		get { return Singleton<ParentOfDisabled>.instance; }
	}
}
