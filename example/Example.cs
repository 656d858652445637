/*
 * Assembles an air-drop crate by hand and runs it without an engine. Crate builds the crate with
 * its five pickup templates. Land sends Start and then a collision. Main opens the stash, prints
 * and destroys each spawned pickup, runs one Update, then prints the key count and whether the
 * crate was destroyed.
 */
using UnityEngine;
using static Item.ItemType;

// The start: does the engine's part.
public static class Example {

	static GameObject Pickup(Item.ItemType type){
		GameObject pickup = new GameObject();
		pickup.AddComponent<PhotonView>();
		// Arguments follow the order PickupController copies them in: id 0, name from the enum,
		// empty description, value 0, damage 10, ammo 0, max ammo 30.
		pickup.AddComponent<PickupController>().item = new Item(0, type.ToString(), "", 0, 10, 0, 30, type);
		pickup.AddComponent<Collider>().enabled = false;
		return pickup;
	}

	public static AirDropController Crate(){
		// Any scene instantiation, whatever prefab name it asks for, gets a fresh None pickup.
		PhotonNetwork.prefabs = name => Pickup(None);
		GameObject crate = new GameObject();
		crate.AddComponent<PhotonView>();
		crate.AddComponent<Rigidbody>().isKinematic = true;
		crate.transform.children.Add(new GameObject().transform);
		AirDropController air = crate.AddComponent<AirDropController>();
		air.trigger = crate.AddComponent<Collider>();
		(air.bones = crate.AddComponent<Collider>()).enabled = false;
		air.itemsPrefab = new GameObject[]{Pickup(Grenade), Pickup(Launcher), Pickup(None), Pickup(Rifle), Pickup(Auto)};
		air.items = new Item[4];
		return air;
	}

	public static void Land(AirDropController air){
		air.SendMessage("Start");
		air.SendMessage("OnCollisionEnter", new Collision());
	}

	static void Main(){
		AirDropController air = Crate();
		Land(air);
		air.OpenStash();
		foreach(GameObject pickup in air.pickups)
			if(pickup != null){
				Item item = pickup.GetComponent<PickupController>().item;
				MonoBehaviour.print(item.itemName + " value " + item.itemValue + " ammo " + item.currAmo);
				PhotonNetwork.Destroy(pickup);
			}
		air.SendMessage("Update");
		MonoBehaviour.print("keys " + PlayerPrefs.GetInt("Keys") + " crate gone " + (air.gameObject == null));
	}
}
