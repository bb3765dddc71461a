using UnityEngine;

/// <summary>
/// This script goes on an inventory slot and deals with dragging and dropping items to said slot.
/// It should be attached to the same object as UIItemStorage.
/// If you use this script, do not use UIDragDropItem.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Get the item from the source.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// slot is an index into storage. With no storage assigned, the slot reads as empty.
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Replace the observed item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item is returned unchanged, so nothing is stored or swapped.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
