/*
 * Shares the mining phase, the previous phase and the target through static properties, so every
 * instance and caller sees the same values. EndAction clears the torso aim override and sets the
 * phase to STOP.
 */
using UnityEngine;

public class Mining 
{
	public enum State
	{
		START,
		LOOP,
		STOP
	}

	public enum Target
	{
		TOP,
		BOTTOM,
		LEFT,
		MIDDLE,	
		RIGHT,
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_RIGHT	
	}

	public Mining()
	{
	}
	
	public static Mining.State PrevState{ get; set;}
	public static Mining.State ActiveState{ get; set;}
	public static Mining.Target ActiveTarget{get;set;}	
	static Mining.State _activeState;
	
	public void EndAction()
	{
		TorsoStateManager.OverrideTorsoAimState = TorsoStateManager.TorsoAimState.NONE;
		Mining.ActiveState = Mining.State.STOP;
	}
}
