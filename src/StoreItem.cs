using UnityEngine;

/// <summary>
/// Base of the shop cards.
/// </summary>
public class StoreItem : StateObject {

	public StoreData mStoreData;

	public override void Init() {
	}

	/// <summary>Shows the card's state from GameData.</summary>
	public virtual void UpdateStatus() {
	}
}
