// The kinds of gear the dude can carry. GearManager.NextGearType cycles by value, so the values
// run from 0 without gaps.
public enum GearTypes
{
	HAND,
	PRYBAR
}
