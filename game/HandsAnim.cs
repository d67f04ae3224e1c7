/*
 * Turns the static Mining.ActiveTarget into grab animation clip names, one method for the start
 * clip and one for the loop clip. The diagonal targets have no clips of their own. Top diagonals
 * start with the top clip but loop with the matching side clip. Bottom diagonals use the low clips
 * for both. Any unlisted target falls back to the top clips.
 */
using UnityEngine;

public class HandsAnim {
  public const string TOP_START        = "grab_start";
  /// <summary>
  /// Both top diagonals share the top start clip, not the side start clips.
  /// </summary>
  public const string TOP_RIGHT_START  = "grab_start"; // right side equivalent
  public const string TOP_LEFT_START   = "grab_start"; // left side equivalent
  public const string RIGHT_START      = "grab_right_start";
  public const string LEFT_START       = "grab_left_start";
  public const string BOTTOM_START     = "grab_low_start";
  /// <summary>
  /// Bottom diagonals use the low clip, not a side-specific one.
  /// </summary>
  public const string BOTTOM_RIGHT_START = "grab_low_start"; // right side equivalent
  public const string BOTTOM_LEFT_START  = "grab_low_start"; // left side equivalent

  public const string TOP_LOOP        = "grab_loop";
  /// <summary>
  /// Unlike their start clips, top diagonals loop with the matching side clip, so TOP_RIGHT plays
  /// grab_start and then grab_right_loop.
  /// </summary>
  public const string TOP_RIGHT_LOOP  = "grab_right_loop"; // right side equivalent
  public const string TOP_LEFT_LOOP   = "grab_left_loop"; // left side equivalent
  public const string RIGHT_LOOP      = "grab_right_loop";
  public const string LEFT_LOOP       = "grab_left_loop";
  public const string BOTTOM_LOOP     = "grab_low_loop";
  /// <summary>
  /// Bottom diagonals loop with the low clip as well, so they match their start clips.
  /// </summary>
  public const string BOTTOM_RIGHT_LOOP = "grab_low_loop"; // right side equivalent
  public const string BOTTOM_LEFT_LOOP  = "grab_low_loop"; // left side equivalent

  /// <summary>
  /// Mining.ActiveTarget is read on every call, so the result follows whichever target is active at
  /// that moment, not the target when this object was made.
  /// </summary>
  public string GetStartAnim() {
    switch( Mining.ActiveTarget ) {
      case Mining.Target.TOP:
        return TOP_START;
      case Mining.Target.TOP_RIGHT:
        return TOP_RIGHT_START;
      case Mining.Target.TOP_LEFT:
        return TOP_LEFT_START;
      case Mining.Target.LEFT:
        return LEFT_START;
      case Mining.Target.RIGHT:
        return RIGHT_START;
      case Mining.Target.BOTTOM:
        return BOTTOM_START;
      case Mining.Target.BOTTOM_RIGHT:
        return BOTTOM_RIGHT_START;
      case Mining.Target.BOTTOM_LEFT:
        return BOTTOM_LEFT_START;
      // A target outside the eight listed cases gets the top start clip instead of an exception.
      default:
        return TOP_START;
    }
  }
  /// <summary>
  /// Uses the same target read as GetStartAnim; calling both at one moment gives a matching start
  /// and loop pair.
  /// </summary>
  public string GetLoopAnim() {
    switch( Mining.ActiveTarget ) {
      case Mining.Target.TOP:
        return TOP_LOOP;
      case Mining.Target.TOP_RIGHT:
        return TOP_RIGHT_LOOP;
      case Mining.Target.TOP_LEFT:
        return TOP_LEFT_LOOP;
      case Mining.Target.LEFT:
        return LEFT_LOOP;
      case Mining.Target.RIGHT:
        return RIGHT_LOOP;
      case Mining.Target.BOTTOM:
        return BOTTOM_LOOP;
      case Mining.Target.BOTTOM_RIGHT:
        return BOTTOM_RIGHT_LOOP;
      case Mining.Target.BOTTOM_LEFT:
        return BOTTOM_LEFT_LOOP;
      default:
        // A target outside the listed cases loops with the top clip.
        return TOP_LOOP;
    }
  }
}
