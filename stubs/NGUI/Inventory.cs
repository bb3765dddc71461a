// Stand-in for NGUI: the inventory classes its example scripts (EquipItems, UIEquipmentSlot, UIStorageSlot...) build on.
using UnityEngine;
using System.Collections.Generic;

public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body
	}

	public int id;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
}

public class InvGameItem
{
	public enum Quality
	{
		Junk,
		Poor,
		Common,
		Decent,
		Fine,
		Good,
		Great,
		Superior,
		Rare,
		Epic,
		Mythic,
		Legendary
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase
{
	public static List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			InvBaseItem item = db.items.Find(i => i.id == id);
			if (item != null)
			{
				return item;
			}
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public void Equip(InvGameItem item)
	{
		Replace(item.baseItem.slot, item);
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		mItems.TryGetValue(slot, out item);
		return item;
	}

	// Puts item into the slot and returns the item it held, or null.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;
		return prev;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int index)
	{
		return (index < items.Count) ? items[index] : null;
	}

	// The list grows to reach index; returns the item that was there, or null.
	public InvGameItem Replace(int index, InvGameItem item)
	{
		while (items.Count <= index)
		{
			items.Add(null);
		}
		InvGameItem prev = items[index];
		items[index] = item;
		return prev;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	// The item picked up by the pointer, carried from one slot to the next.
	public static InvGameItem heldItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	// A click puts the held item into the slot and picks up the one it held.
	void OnClick()
	{
		heldItem = Replace(heldItem);
	}
}
