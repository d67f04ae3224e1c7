// Raised on the components of a construct when a bomb's blast pops one of its shapes.
public interface IConstructExplodedByBombInterface {
	void ExplodedByBomb();
}
