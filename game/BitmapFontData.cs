/*
 * Holds bitmap font metrics: runtime glyph records with char keys, and Serializable mirrors stored
 * in a ScriptableObject asset that keep characters as int codes.
 */
using System;
using UnityEngine;

public class BitmapCharInfo {
	public char Character;
	public Rect UVRegion;
	public Rect Region;
	public int XOffset;
	public int YOffset;
	public int XAdvance;
	public int Page;
	public KerningPair[] KerningPairs;
}

public struct KerningPair
{
	public char LeftChar;
	public char RightChar;
	public int Amount;

	public KerningPair(char leftChar, char rightChar, int amount)
	{
		this.LeftChar = leftChar;
		this.RightChar = rightChar;
		this.Amount = amount;
	}
}

[Serializable]
public class BitmapFontData : ScriptableObject {
	public int baseLine;
	public int lineSpacing;
	public int fontSize;
	public string fontFace;
	/// <summary>
	/// Nothing here fixes the array's length or the order of its entries.
	/// </summary>
	public int[] padding;
	public int numPages;
	public SerializableBitmapCharInfo[] charInfos;
}

[Serializable]
public class SerializableBitmapCharInfo {
	/// <summary>
	/// Holds the character's code; converting it back to char needs an explicit cast.
	/// </summary>
	public int Character;
	public Rect Region;
	public int XOffset;
	public int YOffset;
	public int XAdvance;
	public int Page;
	public SerializableKerningPair[] KerningPairs;
}

[Serializable]
public class SerializableKerningPair
{
	public int LeftChar;
	public int RightChar;
	public int Amount;

	/// <summary>
	/// Takes chars but stores ints through implicit widening, so 'A' is stored as 65.
	/// </summary>
	public SerializableKerningPair(char leftChar, char rightChar, int amount)
	{
		this.LeftChar = leftChar;
		this.RightChar = rightChar;
		this.Amount = amount;
	}
}
