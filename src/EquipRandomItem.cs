/*
 * On click, picks a random base item from the first database in InvDatabase.list, gives it a
 * random quality and level, and equips it on the assigned InvEquipment.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> baseItems = InvDatabase.list[0].items;
		if (baseItems.Count == 0) return;

		int itemQualityEnums = 12;
		int randomIndex = Random.Range(0, baseItems.Count);
		InvBaseItem baseItem = baseItems[randomIndex];
		// randomIndex is passed as the new item's ID, so the ID is the item's position in that
		// list.
		InvGameItem item = new InvGameItem(randomIndex, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, itemQualityEnums);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
