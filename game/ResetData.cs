/// <summary>
/// One row of PrimManager.resetdata: a save key and the static callback that clears what was
/// loaded from it.
/// </summary>
public class ResetData
{
	public string playerPref;
	public PrimManager.ResetCallback callback;

	public ResetData(string playerPref, PrimManager.ResetCallback callback)
	{
		this.playerPref = playerPref;
		this.callback = callback;
	}
}
