/*
 * Bomb that explodes as soon as its construct touches the player or any rigidbody.
 */
using UnityEngine;

public class ContactBomb : Bomb, IConstructContactWithPlayerInterface, IConstructContactWithRigidbodyInterface {
	
  void IConstructContactWithPlayerInterface.ContactWithPlayer () {
    Explode();
  }

  void IConstructContactWithRigidbodyInterface.ContactWithRigidbody () {
    Explode();
  }
}
