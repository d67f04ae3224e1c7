/*
 * Declares shared enums, callback delegate types and one touch-state struct, grouped by region;
 * nothing here holds logic or state.
 */
using System;
using UnityEngine;

#region MUIEnums
public enum MUIEvent {
    Click,
    DoubleClick,
    MouseDown,
    MouseUp,
    MouseOver,
    NewMouseOver,
    MouseLeave,
    ScrollDown,
    ScrollUp,
    DragBegin,
    DragEnd
}
/// <summary>
/// Its params object array lets callers pass any number of arguments, and a call with none delivers
/// an empty array.
/// </summary>
public delegate void GenericCallback(params System.Object[] list);
/// <summary>
/// This and the four delegates below share one signature, but as distinct types they cannot be
/// assigned to each other without wrapping.
/// </summary>
public delegate void MUICallback (MUIElement element);
public delegate void MUIDragBeginCallback (MUIElement element);
public delegate void MUIDragEndCallback (MUIElement element);
public delegate void MUIMouseOverCallback (MUIElement element);
public delegate void MUIMouseLeaveCallback (MUIElement element);
public enum MUIListDirection
{
    Vertical,
    Horizontal
}
public enum MUISoundType {
    Default,
    Quiet,
    Custom,
    SoundEvent
}
#endregion

#region BuildSystem
public enum BuildMode {
    final,
    release,
    debug
}
public enum BuildPlatform {
    StandaloneWindows,
    StandaloneOSXIntel,
    WebPlayer,
    iPhone,
    Android
}
#endregion

#region BaseObject
public enum ChallengeType
{
    Challenge,
    Achievement
}
public enum Direction
{
    UP,
    RIGHT,
    DOWN,
    LEFT,
    NONE
}
public enum FlipAxis
{
    YZ,
    XZ,
    XY,
    None
}
#endregion

#region MessageManager
public enum MessageType
{
    SystemMessage,
    HelpFriendRequest,
    HelpFriendReward
}
#endregion

#region MusicManager
public enum MusicManagerState
{
    Idling,
    FadingIn,
    Playing,
    FadingOut
}
#endregion

#region SocialSystem
public enum SocialEventType
{
    Facebook,
    Twitter,
    AskForReview
}
#endregion

#region ParseSystem
public enum ParseQueryComparison {
    Equal,
    NotEqual,
    LessThan,
    LessThanOrEqual,
    GreaterThan,
    GreaterThanOrEqual,
    In,
    NotIn,
    Exists
}
public enum ParseOperationType
{
    Normal,
    User,
    /// <summary>
    /// The trailing semicolon after the enum is legal C# and has no effect.
    /// </summary>
    Login
};
#endregion

#region SoundSystem
/// <summary>
/// Values number from zero in declaration order, so HIGHEST is 0 and LOWEST is 4, and reordering
/// them changes stored numbers.
/// </summary>
public enum SoundEventPriority {
    HIGHEST,
    HIGH,
    NORMAL,
    LOW,
    LOWEST
}
#endregion

public enum TextVAlignment {
    Center,
    Top,
    Bottom
}

#region TimeStuff
[ExecuteInEditMode]
public enum TimeCurve {
    Linear,
    Sin,
    Squared,
    Sqrt,
    BackEase
}
#endregion

#region TouchScript
/// <summary>
/// As a struct, assignment or reading from a list yields a copy, so flags such as handled must be
/// written back to persist.
/// </summary>
internal struct TouchInfo {
    public Vector2 position; //current position
    public Vector2 downPosition; //position when button down
    public Vector2 deltaPosition; // amount moved

    public bool down; //first frame down
    public bool pressed; //held down
    public bool up; //first frame up

    public bool active; //is the ghost pointer being used?
    public bool handled; // set to true if any other systems took the touch
}
#endregion

public enum PurchaseState
{
    Idle, //no requests pending
    GettingProductInfo, //IAP_GetProductInfo
    PurchasingItem, //IAP_PurchaseItem
    Success, //IAPResponse_PurchaseItem
    Canceled,
    Failure, //IAPResponse_PurchaseItem
    FullGamePurchased //IAPResponse_GetReceipt
}
