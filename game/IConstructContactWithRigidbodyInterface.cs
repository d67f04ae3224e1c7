// Raised on the components of a construct when another rigidbody touches it.
public interface IConstructContactWithRigidbodyInterface {
	void ContactWithRigidbody();
}
