/*
 * Plain container of textures, atlases, one int per texture, and rectangles.
 */
using UnityEngine;

public class MUIAtlasOutput 
{
    public Texture2D[] textures;
    public Texture2D[] atlases;
    public int[] atlasPerTexture;
    public Rect[] texCoords;
}
