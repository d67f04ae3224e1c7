using UnityEngine;

/*
 * GameManager
 * Purpose: the running level: the player's dude, the construct under the cursor, the tile mode,
 * pausing, and which bench the player is working at.
 */
public class GameManager : MonoBehaviour
{
	public enum BENCH
	{
		WORLD,
		SHAPE,
		PATTERN
	}

	public static GameManager instance { get { return Singleton<GameManager>.instance; } }

	// Null until the level has a dude; the HUD waits for it.
	public Dude dude;

	// When set, broken and exploded constructs give one tile per face, and a face shared inside
	// a construct only once.
	public bool conservativeTileMode = false;

	// Written by the cursor code; formations highlight themselves while under it.
	public Construct constructUnderCursor;

	internal bool paused = false;
	internal BENCH bench = BENCH.WORLD;
	// The shape item the pattern bench was opened with.
	internal ActionBarItem patternBenchItem;

	/// <summary>
	/// Called by PrimManager once a game is loaded: takes the scene's dude, puts it at the
	/// planet's spawn point and starts game time.
	/// </summary>
	public void StartLevel()
	{
		if (dude == null)
			dude = FindObjectOfType(typeof(Dude)) as Dude;

		if (dude != null)
			dude.transform.position = WorldEditManager.instance.spawnPoint;

		bench = BENCH.WORLD;
		PauseGame(false);
		Debug.Log("start level");
	}

	/// <summary>
	/// Stops or restarts game time: with time stopped, deltaTime is 0 and timed waits hold.
	/// </summary>
	public void PauseGame(bool pause)
	{
		paused = pause;
		Time.timeScale = pause ? 0f : 1f;
	}

	/// <summary>
	/// Opens the shape bench, where tiles are put together into shapes; the dude works there.
	/// </summary>
	public void TriggerShapeBench()
	{
		bench = BENCH.SHAPE;
		patternBenchItem = null;
		if (dude != null)
			dude.currentBench = ShapeBench.instance;
		UIInGameHud.instance.EnterPrimitiveWorkBench();
	}

	/// <summary>
	/// Opens the pattern bench, where shapes are put together into patterns, starting from the
	/// shape in item.
	/// </summary>
	public void TriggerPatternBench(ActionBarItem item)
	{
		bench = BENCH.PATTERN;
		patternBenchItem = item;
		UIInGameHud.instance.EnterConstructionWorkBench();
	}
}
