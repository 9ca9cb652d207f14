/*
 * Spawns a random zombie type at a free point at the edge of the player's view every RespTime
 * seconds. Hits is the same list that TPSA_AI_Eyes refills each frame. Rays that hit nothing have
 * distance 0 and end at full range, so those end points count as free.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSpawner : MonoBehaviour {

	private enum ZombieType {strong,fat,regular};

	private TPSA_AI_Eyes eyes;
	private int counter;
	private List<RaycastHit> Hits = new List<RaycastHit>();
	private List<RaycastHit> ClearHits = new List<RaycastHit>();
	private float timer = 3f;
	public float RespTime = 2f;

	// Use this for initialization
	void Start () {
		counter = 0; 
		timer = RespTime;
		eyes = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<TPSA_AI_Eyes> (); 
		Hits = eyes.frontHits;
	}
	
	void Calculate()
	{
		ClearHits.Clear ();
		foreach (RaycastHit hit in Hits) {
						if (hit.distance == 0.0f) {
								ClearHits.Add (hit);
						}
				} 
	}

	// Update is called once per frame
	void Update () 
	{
        timer -= Time.deltaTime;
		SpawnZombie ();
	}

	public void SpawnZombie()
	{
        
		Calculate ();
		if (timer < 0.0f) {
			Spawn ();
		}
	}

	public void Spawn()
	{
		if (ClearHits.Count > 0) {

			int positionNumber = Random.Range (0, ClearHits.Count);
			int randType = Random.Range (0,3);
			// randType 1 gives "Zombie_fat".
			string modelName = "Zombie_" + (ZombieType)randType;
			Instantiate (Resources.Load ("Prefab/Zombie_live/"+ modelName), ClearHits [positionNumber].point, Quaternion.identity);
			// The timer is reset only after a spawn, so with no free point the spawner retries
			// every frame.
			timer = RespTime;
		}
	}
}
