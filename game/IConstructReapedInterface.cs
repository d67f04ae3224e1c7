// Raised on the components of a construct when the player reaps it out of the world.
public interface IConstructReapedInterface {
	void Reaped();
}
