// Raised on the components of a construct whenever a shape leaves it.
public interface IConstructShapeRemovedInterface {
	void ShapeRemoved();
}
