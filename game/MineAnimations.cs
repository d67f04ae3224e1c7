/*
 * Names the mining animation clips, as string constants, for bare hands and for the crowbar.
 */
using UnityEngine;

public class MineAnimations {
	//Bare Hands
	public const string HANDS_START = "grab_start";
	public const string HANDS_LOOP = "grab_loop";
	public const string HANDS_STOP = "grab_stop";
	//Crowbar
	public const string CROWBAR_START = "crowbar_start";
	public const string CROWBAR_LOOP = "crowbar_loop";
	public const string CROWBAR_STOP = "crowbar_end";
	public const string CROWBAR_FAIL = "crowbar_fail";
	
}
