// Names of the sound events the game triggers itself (not taken from a substance).
public static class GlobalSounds
{
	public const string FORMATION_ACTIVATED = "formation_activated";
	public const string MINING_FAIL = "mining_fail";
	public const string PRYBAR_BREAK = "prybar_break";
	public const string PULSE_BREAK = "pulse_break";
	public const string PULSE_HIT = "pulse_hit";
}
