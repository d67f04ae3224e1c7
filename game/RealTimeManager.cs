/*
 * Lazily creates a singleton GameObject whose component records, in realDeltaTime, the real
 * seconds between LateUpdate calls, independent of Time.timeScale.
 */
using UnityEngine;

public class RealTimeManager : MonoBehaviour {
	private static RealTimeManager instance = null;
	internal static RealTimeManager Instance {
		get { 
			// Unity's overloaded == also treats a destroyed manager as null, so a fresh one is
			// created.
			if (instance == null) {
				GameObject newManager = new GameObject();
				instance = newManager.AddComponent<RealTimeManager>();
				newManager.name = "TimeManager";
				// Callers read this 0.02 default until the first LateUpdate runs.
				instance.realDeltaTime = 0.02f;
				instance.lastTime = Time.realtimeSinceStartup;
			}
			return instance; 
		}
	}
	
	internal float realDeltaTime {
		get;
		private set;
	}
	
	void Start() {
	}
	
	private float lastTime;
	void LateUpdate()
	{
		// Unscaled by Time.timeScale; the first frame measures from the first access.
		this.realDeltaTime = (Time.realtimeSinceStartup - this.lastTime);
		this.lastTime = Time.realtimeSinceStartup;
	}
}
