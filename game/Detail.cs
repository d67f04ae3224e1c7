// Something in a construct that wears down when mined: a shape or a cover tile.
public class Detail {
	public float maxDurability;
	float durability;

	public Detail() {
	}

	public virtual void ResetDurability() {
		durability = maxDurability;
	}

	public void SetDurability(float d) {
		durability = d;
	}

	public float GetDurability() {
		return durability;
	}
}
