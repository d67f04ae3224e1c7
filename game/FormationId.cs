// The recognisable formations. The value is what a saved construct keeps as its formationIndex, so
// the order must not change.
public enum FormationId {
	BOMB_BEAM,
	BOMB_CONICAL,
	BOMB_CONTACT,
	BOMB_ICE,
	BOMB_PROXY,
	BOMB_RADIAL,
	BOMB_TIME,
	BOMB_TRIGGER,
	BOMB_PLUNGER,
	FORGE_BASIC,
	WHEEL_BASIC,
	KILN_BASIC
}
