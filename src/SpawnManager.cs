using UnityEngine;
using System.Collections;

public class SpawnManager : MonoBehaviour {

    public static SpawnManager instance;                //Static class instance

    public BoxesPrefab boxPrefab;                       //The box prefab
    public enum SpawnType { Box, Coin, Pickup };        //The type of spawns we can have

    public float levelLeftBound;
    public float levelRightBound;                       //Our level bounds - this needs to be edited in the inspector

    public float minSpawnTime = 0.01f;
    public float maxSpawnTime = 0.25f;                  //The time frame in which an object will be spawned

    public float verticalSpawnOffset = 10f;             //The offset in which the box will be spawned from the player height
    public float spawnCameraOffset = 20f;               //The offset on the camera y axis - this stops the spawner spawning objects on screen

    public GameObject cameraObject;                     //The camera object controll is based off

    public float coinSpawnMin = 10f;
    public float coinSpawnMax = 15f;                    //Coin spawn rate min and max
    public float coinSpawnMultiplyer = -0.005f;         //Coin spawn multiplyer

    private float coinSpawn;                            //Local variable of our coin spawn rate

    public float pickupSpawnMin = 5f;
    public float pickupSpawnMax = 15f;
    public float pickupSpawnMultiplyer = -0.005f;       //Pickup spawn rates min max and multiplyer

    private float pickupSpawn;                          //Local variable of our pickup spawn rate

    public float woodenSpawnMin = 25f;
    public float woodenSpawnMax = 45f;
    public float woodenSpawnMultiplyer = 0.025f;        //Wooden box spawn rate

    private float woodenSpawn;                          //Local variable of our wooden box spawn rate

    private float fireSpawn;
    public float fireSpawnMin;
    public float fireSpawnMax = 15f;
    public float fireSpawnMultiplyer = 0.050f;          //Fire spawn rate, Local spawn, min and max spawn values

    public float explosiveChance = 5f;                  //Sets the explosive Chance

    public float woodIntroTime = 20f;                   //Time in seconds at which we will introduce wooden boxes
    public float fireBoxIntroTime = 40f;                //Time in seconds at which we will start introducing fire boxes
    public float pickupIntroTime = 60f;                 //Time in seconds at which we will start introducing pickups
    public float explosiveIntroTime = 80f;              //Time in seconds at which we will start introducing the Explosive Barrel

    private bool isEarthquake = false;                  //Bool to determine if there is an earthquake

    private void Start()
    {

        // Each level has its own manager. Any second copy destroys itself and spawns nothing.
        if (instance == null)
        {                                               //If there is no instance 
            instance = this;                            //Set the instance to the current prefab
        }
        else if (instance != this)
        {                                               //if the instance is not this object
            Destroy(gameObject);                        //Destory this object
            return;
        }

        if (!cameraObject)                              //If there is no camera assigned
        {
            cameraObject = GameObject.FindGameObjectWithTag("MainCamera");  //Get the main camera object based on its tag
        }

        if (!boxPrefab)
        {                                               //If the component cannot be found we will log an error letting them know where it can be found
            Debug.LogError("Please asssign the box prefab from the Resources Folder");
        }

        coinSpawn = coinSpawnMax;
        pickupSpawn = pickupSpawnMax;               //Setting our spawn rates to their default values - We do this because our multiplyer spawn rates increase with the difficulty
        woodenSpawn = woodenSpawnMin;
        fireSpawn = fireSpawnMin;

        StartCoroutine(SpawnObject());
    }

    private void Update()
    {
		if (cameraObject != null) {
			transform.position = new Vector3 (transform.position.x, cameraObject.transform.position.y + spawnCameraOffset, transform.position.z);	//We update the spawner every frame to be the camera height plus the spawn offset - This is so it does not spawn any object on screen
		}
        // Each rate is its default plus elapsedTime times the multiplier, so it ramps with the
        // run. At 60 s the coin rate is 15 - 0.3 = 14.7, and it reaches 10 at 1000 s.
        if (LevelTimer.instance.elapsedTime >= pickupIntroTime) {
            coinSpawn = Mathf.Clamp (coinSpawnMax + (LevelTimer.instance.elapsedTime * coinSpawnMultiplyer), coinSpawnMin, coinSpawnMax);
            pickupSpawn = Mathf.Clamp (pickupSpawnMax + (LevelTimer.instance.elapsedTime * pickupSpawnMultiplyer), pickupSpawnMin, pickupSpawnMax);
            //We let the coin and pickup spawn rates stay at the default values until pickupIntroTime
            //Otherwise we clamp them between their min and max values based on our elapsedTime
        }
        if (LevelTimer.instance.elapsedTime >= woodIntroTime) {
            // At 20 s the wooden rate is 25 + 0.5 = 25.5, and it reaches 45 at 800 s.
            woodenSpawn = Mathf.Clamp (woodenSpawnMin + (LevelTimer.instance.elapsedTime * woodenSpawnMultiplyer), woodenSpawnMin, woodenSpawnMax);
        }       //We let the wooden spawn rate stay at the default value until we reach our woodIntroTime
        //Otherwise we clamp it between its min and max values based on our elapsed time

        if (LevelTimer.instance.elapsedTime >= fireBoxIntroTime) {
            // At 40 s this is 2, and it reaches the 15 cap at 300 s, as GetOnFire's chance does.
            fireSpawn = Mathf.Clamp (fireSpawnMin + (LevelTimer.instance.elapsedTime * fireSpawnMultiplyer), fireSpawnMin, fireSpawnMax);
        }       //We let the fire spawn stay at the min value until we reach our fireBoxIntroTime
        //Otherwise we clamp it between its min and max values based on our elapsed time
    }

	/// <summary>
	/// Spawn waits are halved for durration seconds.
	/// </summary>
	public void StartEarthquake(float durration){
		StartCoroutine (StartEarthQuake(durration));	
	}

	/// <summary>
	/// The pause check runs once per spawn; the loop ends when a restart pauses the level's timer.
	/// </summary>
	private IEnumerator SpawnObject(){				//Spawn object coroutine

        while(!LevelTimer.instance.isPaused) {			//While the game is not paused spawn new objects

            SpawnType spawnType = GetSpawnType();		//Get the spawn type - Enum spawn type will return either Box, Coin or Pickup

			GameObject spawn = null;		//Temporary reference - We will set it to the prefab based on the spawnType
		
			switch (spawnType){							//Switch on spawntype

				case SpawnType.Coin:
					// Index 2 is the coin, while pickups use 0 and 1.
					spawn = boxPrefab.pickupList[2];
					break;

				case SpawnType.Pickup:
					// Int Range excludes its max, so this gives 0 or 1.
					int pickupIndex = Random.Range(0, 2);
					spawn = boxPrefab.pickupList[pickupIndex];
					break;

				case SpawnType.Box:

					BoxElement.BoxTypes boxType = GetBoxType();		//Return our box type from thos script - Boxes are split between wooden which are tough to break compared to cardboard, or have a chance to be exploding

                    switch(boxType)
                    {

	                    case BoxElement.BoxTypes.Cardboard:
		                    // Gives index 0 or 1.
		                    int cardboardIndex = Random.Range(0,2);
		                    spawn = boxPrefab.boxList[cardboardIndex];
		                    break;

	                    case BoxElement.BoxTypes.Wood:
		                    // Gives index 3 or 4. Index 5 is reached only through the default
		                    // cases.
		                    int woodIndex = Random.Range(3,5);
		                    spawn = boxPrefab.boxList[woodIndex];
		                    break;

	                    case BoxElement.BoxTypes.Exploding:
		                    // boxList needs at least 7 entries.
		                    spawn = boxPrefab.boxList[6];
		                    break;

	                    default:
		                    int defaultIndex = Random.Range(0,6);
		                    spawn = boxPrefab.boxList[defaultIndex];
		                    break;

                    }

                    //We will get a reference to handle the boxes of fire and box type - Box types - Wood is harder to break than cardboard - Where as Explosive boxes will play a death animation and cause damage/death

                    BoxElement boxElement = spawn.GetComponent<BoxElement>();
                    // This sets the flag on the prefab itself before Instantiate. The copy
                    // inherits it, and the prefab keeps it for later spawns.
                    if (LevelTimer.instance.elapsedTime > fireBoxIntroTime) {

                        boxElement.boxOnFire = GetOnFire();

                    }else{
                        boxElement.boxOnFire = false;
                    }					                                                                            //We instntianted for the first time so we can set its Box type and if it is on fire

                    break;

				default:
					spawn = boxPrefab.boxList [Random.Range (0, 6)];
					break;

			}

			Instantiate (spawn, GetSpawnPosition (), Quaternion.Euler (Vector3.zero));                              //Instatiate out spawn - We call GetSpawnPosition which will return the Random Spawn Point on the x axis and the y axis based on our levelBounds and Spawner transform

            if (isEarthquake)
            {
                // With the defaults the halved bounds give 0.005 to 0.125 s.
                yield return new WaitForSeconds(Random.Range(minSpawnTime * 0.5f, maxSpawnTime * 0.5f));
            }else{
			    yield return new WaitForSeconds(Random.Range (minSpawnTime, maxSpawnTime));			                    //And finally we will wait for a random time frame between our min and max spawn time - This determines the time between spawned objects
            }
		}
	}

    private IEnumerator StartEarthQuake(float durration) {

        isEarthquake = true;
		yield return new WaitForSeconds (durration);
        isEarthquake = false;

    }

    #region Spawn Functions
    private SpawnType GetSpawnType() {

        // The roll is 0 to 99 and the <= tests are inclusive, so a coinSpawn of 15 matches 16
        // values.
        float roll = GetRandomNumber();                                                                             //Get our random number e between 0 and 100

        // This uses <= while Update uses >=, so at exactly pickupIntroTime the rates start moving
        // but pickups are not yet chosen.
        if (LevelTimer.instance.elapsedTime <= pickupIntroTime) {                                                   //If our elapsedTime is less than the pickupIntroTime we will return either a coin spawn or a box spawn
            if (roll <= coinSpawn) {
                return SpawnType.Coin;
            }
            return SpawnType.Box;                                                                                   //Otherwise we return a box default spawn
        }

        if (roll <= coinSpawn) {
            return SpawnType.Coin;
        } else if (roll > coinSpawn && roll <= (coinSpawn + pickupSpawn)) {                                         //Beyond the pickup intro, we will also check if the number is between coinSpawn + pickupSpawn and if it is return that spawn          
            return SpawnType.Pickup;
        }

        return SpawnType.Box;                                                                                       //Either return a box if our random number is nway above the coin and pickup spawn rate
    }

    private BoxElement.BoxTypes GetBoxType() {

        float roll = GetRandomNumber();                                                                             //Get our random number

        if (LevelTimer.instance.elapsedTime <= woodIntroTime && LevelTimer.instance.elapsedTime <= explosiveIntroTime) {        //If our elapsedtime is still less than our introTimes
            return BoxElement.BoxTypes.Cardboard;																		    //Just return Box.Cardboard box
        } else if (LevelTimer.instance.elapsedTime > woodIntroTime && LevelTimer.instance.elapsedTime <= explosiveIntroTime) { //we will return either a wooden box or a cardboard box

            float secondRoll = GetRandomNumber();
            if (secondRoll <= woodenSpawn) {
                return BoxElement.BoxTypes.Wood;
            } else {
                return BoxElement.BoxTypes.Cardboard;
            }

        } else if (LevelTimer.instance.elapsedTime <= woodIntroTime && LevelTimer.instance.elapsedTime > explosiveIntroTime) {

            // Reached only when woodIntroTime is set above explosiveIntroTime.
            float secondRoll = GetRandomNumber();
            if (secondRoll <= explosiveChance) {
                return BoxElement.BoxTypes.Exploding;                                                           //If we are within these times we will return this box type based on the random chance

            }

            return BoxElement.BoxTypes.Cardboard;

        }

        // Exploding takes 0 to explosiveChance, and wood takes the next woodenSpawn values. For
        // example, 5 and 45 give 0 to 5 exploding and 6 to 50 wood.
        float thirdRoll = GetRandomNumber();                                        //Get an extra random number for the explosive box
        if (thirdRoll <= explosiveChance) {
            return BoxElement.BoxTypes.Exploding;
        } else if (thirdRoll > explosiveChance && thirdRoll <= (explosiveChance + woodenSpawn)) {       //If our elapsedtime is greater than our explosive intro time and we are still chanting these times we return either of the boxes based on the random number
            return BoxElement.BoxTypes.Wood;
        }

        return BoxElement.BoxTypes.Cardboard;                                   //default return is a cardboard box

    }

    public bool GetOnFire() {

        float roll = GetRandomNumber();
        // The chance comes from elapsedTime directly. At 100 s, 0.05 × 100 = 5, so rolls 0 to 5
        // set fire, about 6 in 100 boxes. From 300 s on it stays at 15.
        if (roll <= GetChance(fireSpawnMultiplyer, LevelTimer.instance.elapsedTime, fireSpawnMin, fireSpawnMax)) {
            //Return the fire chance based on a random number and if we are less than the fire ceiling spawn (15)
            return true;
        }

        return false;
    }

    /// <summary>
    /// Int Range excludes 100, so this returns 0 to 99.
    /// </summary>
    public int GetRandomNumber() {

        return Random.Range(0,100);

    }
    public float GetChance(float multiplyer, float elapsedTime, float min, float max) {             //Helper function to determine the fire outbreak spawn in boxes
        return Mathf.Clamp(multiplyer * elapsedTime, min, max);
    }

    public Vector3 GetSpawnPosition() {
		// x spans the level bounds. y lands within verticalSpawnOffset of the spawner, which
		// Update keeps above the camera.
		return new Vector3(Random.Range(levelLeftBound, levelRightBound), transform.position.y + Random.Range(-verticalSpawnOffset, verticalSpawnOffset), transform.position.z);
    }
    #endregion

    public void OnDrawGizmos() {
        //Draw the spawn box in the editor
         
        Gizmos.color = Color.red;
        // The width is the right bound minus the left, so -8 and 8 give 16.
        Gizmos.DrawWireCube( transform.position, new Vector3((-1 * levelLeftBound) + levelRightBound, 1f, 10f));

    }
}
