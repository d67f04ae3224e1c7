/// <summary>
/// Holds one array of flags, foundShapes, with no code of its own to size or fill it.
/// </summary>
public class HintShapes {
	public bool[] foundShapes;
}
