/*
 * Turns the static Mining.ActiveTarget into prybar animation clip names, with the same switch
 * layout as the hand animations. Every target, including the default case, resolves to one start
 * clip and one loop clip, so the result does not depend on the target.
 */
using UnityEngine;

public class PrybarAnim {
  /// <summary>
  /// All eight start constants hold the same clip, unlike the hand set, which has side-specific and
  /// low variants.
  /// </summary>
  public const string TOP_START        = "crowbar_start";
  public const string TOP_RIGHT_START  = "crowbar_start"; // right side equivalent
  public const string TOP_LEFT_START   = "crowbar_start"; // left side equivalent
  public const string RIGHT_START      = "crowbar_start";
  public const string LEFT_START       = "crowbar_start";
  public const string BOTTOM_START     = "crowbar_start";
  public const string BOTTOM_RIGHT_START = "crowbar_start"; // right side equivalent
  public const string BOTTOM_LEFT_START  = "crowbar_start"; // left side equivalent

  /// <summary>
  /// All eight loop constants hold the same clip as well, so the switches below differ only in
  /// which constant they name.
  /// </summary>
  public const string TOP_LOOP        = "crowbar_loop";
  public const string TOP_RIGHT_LOOP  = "crowbar_loop"; // right side equivalent
  public const string TOP_LEFT_LOOP   = "crowbar_loop"; // left side equivalent
  public const string RIGHT_LOOP      = "crowbar_loop";
  public const string LEFT_LOOP       = "crowbar_loop";
  public const string BOTTOM_LOOP     = "crowbar_loop";
  public const string BOTTOM_RIGHT_LOOP = "crowbar_loop"; // right side equivalent
  public const string BOTTOM_LEFT_LOOP  = "crowbar_loop"; // left side equivalent

  /// <summary>
  /// Each branch returns the same value; keeping one constant per target lets a single direction
  /// get its own clip later by changing one constant.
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
      default:
        // The fallback returns the same clip as every listed case.
        return TOP_START;
    }
  }
  /// <summary>
  /// Mining.ActiveTarget is read here too, but every branch returns the same loop clip.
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
        return TOP_LOOP;
    }
  }  
}
