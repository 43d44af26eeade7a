using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs SpawnManager chooses from: boxList holds the boxes, pickupList the pickups and the coin.
/// </summary>
public class BoxesPrefab : MonoBehaviour {

	public List<GameObject> boxList = new List<GameObject>();
	public List<GameObject> pickupList = new List<GameObject>();
}
