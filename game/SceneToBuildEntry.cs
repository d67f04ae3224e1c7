using System;

// One scene of the build. A bundled scene is downloaded as a level bundle; any other is part of the player.
[Serializable]
public class SceneToBuildEntry {
	public string path;
	public bool bundle;
}
