using System;

// Base of the data of things bought with the game's own currencies.
[Serializable]
public abstract class InGamePurchasableData {
}
