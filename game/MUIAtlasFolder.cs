/*
 * Gives an atlas folder hidden creation parameters and two static path tests, one case-sensitive
 * and one case-insensitive.
 */
using System;

using UnityEngine;

public class MUIAtlasFolder : FolderReferencer 
{
    [HideInInspector]
    public MUIAtlasCreationParams atlasParams;

    public static bool isAtlas(string path)
    {
        return path.IndexOf("TextureAtlas") >= 0;
    }

    public static bool IsInUITextureFolder(string path)
    {
        // Matches anywhere in the path, so "Assets/UI/icons/a.png" counts.
        if (path.ToLower().Contains("assets/ui/"))
        {
            // assume that we are under UI folder
            return true;
        }
        return false;
    }
}
