/*
 * Each test gets a fresh crate from Example.Crate, since xUnit builds the class anew per test. It
 * then drives the crate through SendMessage and checks slots, physics flags, spawned pickups and
 * saved keys. PlayerPrefs, the master-client flag and the view registry are static, so they carry
 * over between tests.
 */
using UnityEngine;
using Xunit;

public class AirDropTests {

	AirDropController air = Example.Crate();

	[Fact]
	public void StartStocksTheSlotsAndDrops(){
		air.SendMessage("Start");
		// The first template keeps the value 0 that Example.Pickup gave it.
		Assert.Equal(new[]{1, 30, 0}, new[]{air.items[0].itemValue, air.items[3].currAmo, air.itemsPrefab[0].GetComponent<PickupController>().item.itemValue});
		Assert.InRange(air.items[3].itemValue, 30, 59);
		Assert.False(air.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void ANewMasterTakesOverTheFall(){
		PhotonNetwork.isMasterClient = false;
		air.SendMessage("Start");
		Assert.True(air.GetComponent<Rigidbody>().isKinematic);
		PhotonNetwork.isMasterClient = true;
		air.SendMessage("OnMasterClientSwitched");
		air.SendMessage("Update");
		Assert.True(air.bones.enabled && !air.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void LandingSpawnsThePickupsOnce(){
		Example.Land(air);
		GameObject pickup = air.pickups[1];
		air.SendMessage("OnCollisionEnter", new Collision());
		Assert.Same(pickup, air.pickups[1]);
		// Ammo 1 differs from the template's 0, so the spawned pickup carries its own stocked
		// values.
		Assert.Equal(1, pickup.GetComponent<PickupController>().item.currAmo);
		Assert.True(air.pickups[2] == null && air.transform.GetChild(0).gameObject == null && air.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void OpeningFreesThePickupsForAKey(){
		Example.Land(air);
		air.OpenStash();
		Assert.True(air.pickups[3].GetComponent<Collider>().enabled);
		Assert.False(air.trigger.enabled || air.locked);
		Assert.Equal(-1, PlayerPrefs.GetInt("Keys"));
	}

	[Fact]
	public void TheEmptiedCrateIsRemoved(){
		Example.Land(air);
		foreach(GameObject pickup in air.pickups){
			// Update runs before each destroy, so the crate must survive while any slot still
			// holds a live pickup.
			air.SendMessage("Update");
			Assert.False(air.gameObject == null);
			if(pickup != null)
				PhotonNetwork.Destroy(pickup);
		}
		air.SendMessage("Update");
		Assert.True(air.gameObject == null);
	}
}
