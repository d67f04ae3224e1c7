/// <summary>
/// Action-bar items that are neither shapes nor patterns. Their values sit in the byte range the
/// shape indices do not use (shapes up to 250, tiles 251 to 253), so they are stored and loaded
/// like a shape index.
/// </summary>
public class MiscInventoryTypes
{
	public enum MISC
	{
		EAT = 254
	}
}
