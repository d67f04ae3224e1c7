using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for destruction work. DestructionManager starts Go as a coroutine, and the default does
/// nothing.
/// </summary>
public abstract class DestructionEvent {

	//called from coroutine in DestructionManager
	public virtual IEnumerator Go()
	{
		yield break;
	}
	
}
