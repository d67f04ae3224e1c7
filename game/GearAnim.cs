/*
 * Plays the active gear item's start, loop or end animation for the current mining phase. Awake
 * first puts every crowbar and grab clip on a higher animation layer.
 */
using UnityEngine;

public class GearAnim : AnimBase
{
	
	public GearAnim()
	{
	}
	
	// Use this for initialization
	public override void Awake () 
	{
		base.Awake();
		// Layer 1 lets these clips override layer-0 animations on the bones they share; each named
		// clip must exist on objectToAnimate's Animation.
		objectToAnimate.animation["crowbar_start"].layer = 1;
		objectToAnimate.animation["crowbar_loop"].layer = 1;
		objectToAnimate.animation["crowbar_end"].layer = 1;
		
		objectToAnimate.animation["grab_start"].layer = 1;
		objectToAnimate.animation["grab_loop"].layer = 1;
		objectToAnimate.animation["grab_end"].layer = 1;
		
		objectToAnimate.animation["grab_low_start"].layer = 1;
		objectToAnimate.animation["grab_low_loop"].layer = 1;
		objectToAnimate.animation["grab_low_end"].layer = 1;
		
		objectToAnimate.animation["grab_right_start"].layer = 1;
		objectToAnimate.animation["grab_right_loop"].layer = 1;
		objectToAnimate.animation["grab_right_end"].layer = 1;
		
		objectToAnimate.animation["grab_left_start"].layer = 1;
		objectToAnimate.animation["grab_left_loop"].layer = 1;
		objectToAnimate.animation["grab_left_end"].layer = 1;
	}
	
	public void Play()
	{
		// Mining.State has exactly three members, so default runs only for a value outside them.
		// Clip names come from GearManager's active item, and empty names are skipped.
		switch(Mining.ActiveState)
		{
		case Mining.State.START:
			string start_anim = GearManager.instance.GetActiveItem.GetStartAnimation();
			if(!string.IsNullOrEmpty(start_anim)) 
			{
				PlaySingleLoco(start_anim, 0f, 1f);
			}
			break;
		case Mining.State.LOOP:
			string loop_anim = GearManager.instance.GetActiveItem.GetLoopAnimation();
			if(!string.IsNullOrEmpty(loop_anim)) 
			{
				LoopAnim(loop_anim);
			}
			break;
		case Mining.State.STOP:
			string end_anim = GearManager.instance.GetActiveItem.GetEndAnimation();
			if(!string.IsNullOrEmpty(end_anim)) 
			{
				PlaySingleLoco(end_anim);
			}
			break;
		default:
			string default_start = GearManager.instance.GetActiveItem.GetStartAnimation();
			if(!string.IsNullOrEmpty(default_start)) 
			{
				PlaySingleLoco(default_start);
			}
			break;
		}
		// PrevState keeps the phase this call handled, so a later comparison with ActiveState
		// shows whether it changed.
		Mining.PrevState = Mining.ActiveState;
	}
}
