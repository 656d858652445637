/*
 * Fills the crate's item slots from prefab items on each client, and only the master client lets
 * the crate fall under physics. On its first collision the master spawns one networked scene
 * object per non-empty slot, sends each its item data by RPC, and has every client drop the first
 * child and mark the crate landed. After landing, the master destroys the crate once every pickups
 * slot is null.
 */
using UnityEngine;

public class AirDropController : Photon.MonoBehaviour {

	public GameObject[] itemsPrefab;
	public Item[] items;
	public Collider trigger, bones;
	public bool onEarth;

	public GameObject[] pickups = new GameObject[4];

	public bool locked = true;
	bool destrP, instP;

	void Start(){
		for(int i=0; i < items.Length; i++){
			// Slot 3 takes prefab 3 or 4, since the integer Random.Range excludes its maximum, so
			// itemsPrefab needs at least five entries; its value is 30 to 59.
			if(i == 3)	{
				// Copy keeps these edits off the prefab's own Item.
				items[i] = itemsPrefab[Random.Range(3, 5)].GetComponent<PickupController>().item.Copy();
				items[i].itemValue = Random.Range(30, 60);
				items[i].currAmo = items[i].maxAmo;
			}else {
				items[i] = itemsPrefab[i].GetComponent<PickupController>().item.Copy();
				if(items[i].itemType == Item.ItemType.Grenade || items[i].itemType == Item.ItemType.Medic)
					items[i].itemValue = 1;
				else if(items[i].itemType == Item.ItemType.Launcher){
					// Gives 3 to 8.
					items[i].itemValue = Random.Range(3, 9);
					items[i].currAmo = 1;
				}
			}
		}
		if(PhotonNetwork.isMasterClient)
			GetComponent<Rigidbody>().isKinematic = false;
	}

	void Update(){
		if(PhotonNetwork.isMasterClient){
			if(onEarth){
				// Any filled slot returns early, so the crate survives until all are empty.
				for(int i=0; i<pickups.Length; i++)
					if(pickups[i] != null) 
						return;

				PhotonNetwork.Destroy(gameObject);
			}else if(transform.position.y < 0.5f)
				bones.enabled = true;
		}
	}

	void OnMasterClientSwitched(){
		print("switch");
		if(!onEarth  &&  PhotonNetwork.isMasterClient)
			GetComponent<Rigidbody>().isKinematic = false;
	}

	void OnCollisionEnter(Collision other){
		if(PhotonNetwork.isMasterClient){
			// instP limits spawning to the first collision, even if contacts repeat.
			if(!instP){
				for(int i=0; i < items.Length; i++){
					if(items[i].itemType != Item.ItemType.None){
						GameObject item = PhotonNetwork.InstantiateSceneObject("EmptyItem", transform.position, transform.rotation, 0, null);
						item.GetComponent<PhotonView>().RPC("SetItemForAir", PhotonTargets.All, items[i].itemName, items[i].itemValue, items[i].currAmo, photonView.viewID, i);
					}
				}
				instP = true;
				photonView.RPC("DestroyPar", PhotonTargets.All);
			}
		}
	}

	[PunRPC]
	void DestroyPar(){
		// destrP makes a repeated RPC harmless; the child is destroyed only once.
		if(!destrP){
			if(PhotonNetwork.isMasterClient)
				GetComponent<Rigidbody>().isKinematic = true;

			Destroy(transform.GetChild(0).gameObject);
			destrP = true;
			onEarth = true;
		}
	}

	public void OpenStash(){
		for(int i=0; i < pickups.Length; i++)
			if(pickups[i] != null)
				pickups[i].GetComponent<Collider>().enabled = true;

		trigger.enabled = false;
		locked = false;
		// Uses one stored key per opening, with no check that any remain.
		PlayerPrefs.SetInt("Keys", PlayerPrefs.GetInt("Keys") - 1);
	}
}

[System.Serializable]
public class Item{
	public enum ItemType{None, Pistol, Auto, Rifle, Launcher, Shotgun, Grenade, Melee, Medic}
	
	public string itemName;
	public int itemId;
	public string itemDescription;
	public Sprite itemIcon;
	public int maxAmo, currAmo;
	public int itemValue, itemDamage;
	public ItemType itemType;
	
	public Item(int id, string name, string description, int value, int damage, int cAmo, int mAmo, ItemType type){
		this.itemId = id;
		this.itemName = name;
		this.itemDescription = description;
		this.itemValue = value;
		this.itemIcon = Resources.Load<Sprite>("i_" + name);
		this.itemType = type;
		this.itemDamage = damage;
		this.currAmo = cAmo;
		this.maxAmo = mAmo;
	}

	public Item(){}

	/// <summary>
	/// Shallow copy: fields are copied, but the Sprite reference is shared with the source.
	/// </summary>
	public Item Copy(){ return (Item)MemberwiseClone(); }
}
