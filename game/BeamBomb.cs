/*
 * Bomb that explodes at once, without queuing, when its construct is reaped.
 */
using UnityEngine;

public class BeamBomb : Bomb, IConstructReapedInterface {

  void IConstructReapedInterface.Reaped () {
    Explode();
  }

}
