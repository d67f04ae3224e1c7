/*
 * Maps texture names to the atlas holding each one and to its coordinate rectangle, using three
 * parallel arrays that share one index.
 */
using System;

using UnityEngine;

/// <summary>
/// This is the class used to store image/texture coordinate data in an atlas.
/// </summary>
public class MUIAtlasData : ScriptableObject
{
	public string[] textureNames = new string[0];
	public string[] atlases = new string[0];
	public Rect[] textureCoordinates = new Rect[0];
	
	public string GetAtlasName( string textureName )
	{
		string lcTextureName = textureName.ToLowerInvariant();
		// Matching is exact against the lower-cased query, so stored names must be lower-case; a
		// miss returns null here and an empty Rect below.
		int index = Array.FindIndex( textureNames, ( string x ) => { return x == lcTextureName; } );
		if( index != -1 )
		{
			return atlases[index];
		}
		return null;
	}
	
	public Rect GetTexCoord( string textureName )
	{
		string lcTextureName = textureName.ToLowerInvariant();
		int index = Array.FindIndex( textureNames, ( string x ) => { return x == lcTextureName; } );
		if( index != -1 )
		{
			return textureCoordinates[index];
		}
		return new Rect();
	}
}
