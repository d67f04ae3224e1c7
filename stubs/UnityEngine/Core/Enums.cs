// Stand-in for the Unity engine: the small enums HideFlags, Space and RuntimePlatform.
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInInspector = 1,
        DontSave = 2
    }

    public enum Space
    {
        World,
        Self
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        OSXWebPlayer,
        WindowsWebPlayer,
        LinuxPlayer
    }
}
