/*
 * Tracks which of six cars the player owns and the level bought for each of three parts per car,
 * stored in PlayerPrefs. Construction loads the saved values, or resets to defaults on a first
 * run; every purchase saves all values at once.
 */
using UnityEngine;

public class PlayerCarsData{
	public int[,]
		partsOwned;
	public int[] 
		carsOwned;

	public PlayerCarsData (){
		this.partsOwned = new int[6, 3];
		this.carsOwned = new int[6];

		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 3; j++) {
				this.partsOwned [i, j] = 0;
			}
			this.carsOwned [i] = 0;
		}
	}
}

public class ArcadeCarsData {
	private PlayerCarsData
		playerCars;

	public ArcadeCarsData () {
		this.playerCars = new PlayerCarsData();
		this.loadPlayerData ();
	}

	private void savePlayerData () {
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 3; j++) {
				PlayerPrefs.SetInt ("ArcadePlayerCar" + i + "part" + j, this.playerCars.partsOwned[i, j]);
			}
			PlayerPrefs.SetInt ("PlayerOwnCar" + i, this.playerCars.carsOwned[i]);
		}
		// Written last, this flag marks that every car and part key has been set.
		PlayerPrefs.SetInt ("PlayerCarDataSaved", 1);
	}

	private void loadPlayerData () {
		// GetInt returns 0 for a key that was never set, so a first run falls through to
		// resetCarData.
		if (PlayerPrefs.GetInt ("PlayerCarDataSaved") == 1) {
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 3; j++) {
					this.playerCars.partsOwned [i, j] = PlayerPrefs.GetInt ("ArcadePlayerCar" + i + "part" + j);
				}
				this.playerCars.carsOwned [i] = PlayerPrefs.GetInt ("PlayerOwnCar" + i);
			}
		} else {
			this.resetCarData ();
		}
	}

	public void resetCarData () {
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 3; j++) {
				this.playerCars.partsOwned [i, j] = 0;
			}
			this.playerCars.carsOwned [i] = 0;
		}
		// Default state: cars 0 and 3 are owned and every part is at level 0.
		this.playerCars.carsOwned [0] = 1;
		this.playerCars.carsOwned [3] = 1;
		this.savePlayerData ();
	}

	public bool playerHasCar (int carId) {
		return this.playerCars.carsOwned [carId] == 1;
	}
	public int playerHasPart (int carId, int partId) {
		// Returns the stored part level (0 when none), not a yes/no answer.
		return this.playerCars.partsOwned [carId, partId];
	}

	public void partBought (int carId, int partId, int level) {
		this.playerCars.partsOwned [carId, partId] = level;
		this.savePlayerData ();
	}
	public void carBought (int carId) {
		this.playerCars.carsOwned [carId] = 1;
		this.savePlayerData ();
	}
}
