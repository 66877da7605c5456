// The NGUI inventory example scripts: items from the database are equipped, at random, and swapped by slot.
using System.Collections.Generic;
using UnityEngine;

public class InventoryTests
{
	[Fact]
	public void ItemsFromTheDatabaseAreEquippedAndSwappedThroughTheirSlots()
	{
		Launch.Start();
		// The helmet's level range of 3 to 5 bounds the level of the equipped item.
		InvBaseItem helmet = new InvBaseItem { id = 1, slot = InvBaseItem.Slot.Head, minItemLevel = 3, maxItemLevel = 5 };
		InvBaseItem armour = new InvBaseItem { id = 2, slot = InvBaseItem.Slot.Body };
		EngineHost.Load<InvDatabase>(d => d.items = new List<InvBaseItem> { helmet, armour });
		// Id 99 is not in the database; the two real items must still be equipped.
		EquipItems character = EngineHost.Load<EquipItems>(e => e.itemIDs = new[] { 1, 2, 99 });
		GameObject hero = character.gameObject;
		// One frame lets EquipItems equip the listed items and then remove itself from the hero.
		EngineHost.Step();

		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		InvGameItem head = equipment.GetItem(InvBaseItem.Slot.Head), body = equipment.GetItem(InvBaseItem.Slot.Body);
		Assert.Same(helmet, head.baseItem);
		Assert.Same(armour, body.baseItem);
		Assert.InRange(head.itemLevel, 3, 5);
		Assert.InRange((int)head.quality, 0, 11);
		Assert.Null(hero.GetComponent<EquipItems>());

		EquipRandomItem button = EngineHost.Load<EquipRandomItem>(b => b.equipment = equipment);
		EngineHost.Tap(button.gameObject);
		InvGameItem newHead = equipment.GetItem(InvBaseItem.Slot.Head), newBody = equipment.GetItem(InvBaseItem.Slot.Body);
		// The XOR requires that exactly one of the two slots received a new item.
		Assert.True((newHead != head) ^ (newBody != body));

		UIEquipmentSlot headSlot = EngineHost.Load<UIEquipmentSlot>(s => { s.equipment = equipment; s.slot = InvBaseItem.Slot.Head; });
		UIEquipmentSlot bodySlot = EngineHost.Load<UIEquipmentSlot>(s => { s.equipment = equipment; s.slot = InvBaseItem.Slot.Body; });
		// Tapping the head slot takes its item out and leaves the slot empty. The body slot then
		// keeps newBody, and a second head tap puts newHead back.
		EngineHost.Tap(headSlot.gameObject);
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Head));
		EngineHost.Tap(bodySlot.gameObject);
		Assert.Same(newBody, equipment.GetItem(InvBaseItem.Slot.Body));
		EngineHost.Tap(headSlot.gameObject);
		Assert.Same(newHead, equipment.GetItem(InvBaseItem.Slot.Head));
	}
}
