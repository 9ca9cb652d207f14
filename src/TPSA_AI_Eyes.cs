/*
 * Casts the same horizontal ray fan as AutoAim each frame into frontHits, which ZombieSpawner
 * reads by reference to find free spawn points. With debug rays on, enemies draw red, buildings
 * green and everything else cyan. WatchSide sorts a hit surface into a side of a building by the
 * angle between its normal and world forward. Update clears BuildingsInView and col each frame.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class TPSA_AI_Eyes : MonoBehaviour
{
	public bool Alert;
	/// <summary>
	/// Static, so every instance shares it; SpawnController sets it back to 0 at each wave.
	/// </summary>
	public static int counter = 0;
	public bool debugRaysEnabled;
	public bool Active = true;
	public int quality = 1;
	public int fovAngle = 90;
	public float fovMaxDistance = 15;
	public LayerMask exceptLayer;
	public List<RaycastHit> frontHits = new List<RaycastHit> ();
	private List<ColliderSide> col = new List<ColliderSide>();
	public List<GameObject> EnemyInVision = new List<GameObject>();
	public List<GameObject> BuildingsInView = new List<GameObject>();
	private int numRays;
	private float currentAngle;
	private Vector3 direction;
	private RaycastHit hit;
	
	void Update () 
	{
		
		
		if (Active)
		{
			numRays = fovAngle * quality;
			currentAngle = (fovAngle/2) * -1;			
			frontHits.Clear();
			BuildingsInView.Clear();
			col.Clear();
			for (int i = 0; i < numRays; i++) 
			{	
				direction = Quaternion.AngleAxis(currentAngle, transform.up) * transform.forward;
				hit = new RaycastHit();
				if (! Physics.Raycast(transform.position, direction, out hit, fovMaxDistance, ~exceptLayer)) 
					hit.point = transform.position + direction * (fovMaxDistance);
				frontHits.Add(hit);
				currentAngle += 1.0f/quality;
			}
			if (debugRaysEnabled && frontHits.Count() > 0)
			{
				foreach (RaycastHit h in frontHits) 
				{ 
					// Missed rays have distance 0 and pass this test, so they draw cyan out to
					// full range.
					if (h.distance <= fovMaxDistance) {
						if (h.transform && h.transform.tag == "Enemy")
						{
							Debug.DrawLine(transform.position, h.point, Color.red);					
						
						} else if (h.transform && h.transform.tag == "Building")
						{
							Debug.DrawLine(transform.position, h.point, Color.green);	
						}
						else
						{
							Debug.DrawLine(transform.position, h.point, Color.cyan);
						}
					}
				}
			}
		}
	}

	void CalcSideForSpawn(RaycastHit hit)
	{
		WatchSide (hit, hit.transform.gameObject, col);
	}

	void WatchSide(RaycastHit hit, GameObject building, List<ColliderSide> col) 
	{
		// Only angles of exactly 0°, 180° or 90°, within float tolerance, add an entry, so a 45°
		// normal adds nothing. Each match appends a new entry with Count 1, even for a building
		// already listed.
		float angle = Vector3.Angle(hit.normal, Vector3.forward);
		if (Mathf.Approximately (angle, 0.0f)) {
			ColliderSide c = new ColliderSide ();
			c.side = SideType.Back;
			c.Count = 1;
			c.building = building;
			col.Add(c);
		}
		if (Mathf.Approximately (angle, 180.0f)) {
			ColliderSide c = new ColliderSide ();
			c.side = SideType.Front;
			c.Count = 1;
			c.building = building;
			col.Add(c);
		} 			
		if (Mathf.Approximately (angle, 90.0f)) {
			Vector3 cross = Vector3.Cross (Vector3.forward, hit.normal);
			// Normal (1,0,0) gives a cross of (0,1,0) and so Right. An upward normal (0,1,0) is
			// also 90° away, but it gives y 0 and falls to Left.
			if (cross.y > 0.0f) {
				ColliderSide c = new ColliderSide ();
				c.side = SideType.Right;
				c.Count = 1;
				c.building = building;
				col.Add(c);
			} else {
				ColliderSide c = new ColliderSide ();
				c.side = SideType.Left;
				c.Count = 1;
				c.building = building;
				col.Add(c);
			}			
		}
	}

	void OnDrawGizmosSelected () {
		Gizmos.color = Color.cyan;
		if (debugRaysEnabled && frontHits.Count() > 0) 
		{	
			foreach (RaycastHit h in frontHits) 
			{
				Gizmos.DrawSphere(h.point , 0.08f);
			}
		}
	}
	
}
