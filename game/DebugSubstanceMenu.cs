/*
 * Lazily found or created singleton component that shows the bench's active build substance as a
 * bracketed label; GUILayout calls like the one in DrawActiveSubstance only work during an OnGUI
 * pass.
 */
using UnityEngine;

public class DebugSubstanceMenu : MonoBehaviour 
{
	static private DebugSubstanceMenu _instance;
	static public DebugSubstanceMenu instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = Util.FindExpensivelyObjectOfType(typeof(DebugSubstanceMenu)) as DebugSubstanceMenu;
				if(_instance == null)
				{
					GameObject go = new GameObject("DebugSubstanceMenu");
					_instance = go.AddComponent<DebugSubstanceMenu>();
				}
			}
			
			return _instance;
		}
	}
	
	public bool displayMenuOnScreen = false;
	public bool displaySubstanceOnScreen = true;
	
	void Start() 
	{    
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void DrawActiveSubstance()
	{
		// COUNT is written back to the bench as TYPE_MASTER before the name is looked up.
		if(WorldConstructionBench.instance.activeBuildSubstance == Substance.Type.COUNT)
		{
			WorldConstructionBench.instance.activeBuildSubstance = Substance.Type.TYPE_MASTER ;
		}
		string substanceLabel = Substance.Name(WorldConstructionBench.instance.activeBuildSubstance);
		GUILayout.Label("[" + substanceLabel + "]");		
	}
}
