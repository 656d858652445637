/*
 * RPC handler that fills a spawned pickup for a crate. It finds the crate by view ID, copies the
 * template whose name matches but with the given value and ammo, and then stores itself in the
 * given slot.
 */
using UnityEngine;

public class PickupController : Photon.MonoBehaviour {

	public Item item;

	[PunRPC]
	void SetItemForAir(string name, int value, int amo, int viewID, int slot){
		AirDropController air = PhotonView.Find(viewID).GetComponent<AirDropController>();
		foreach(GameObject prefab in air.itemsPrefab){
			Item i = prefab.GetComponent<PickupController>().item;
			if(i.itemName == name)
				item = new Item(i.itemId, name, i.itemDescription, value, i.itemDamage, amo, i.maxAmo, i.itemType);
		}
		air.pickups[slot] = gameObject;
	}
}
