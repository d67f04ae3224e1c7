// Raised on the components of a construct when the player's body touches it.
public interface IConstructContactWithPlayerInterface {
	void ContactWithPlayer();
}
