/*
 * Casts a horizontal fan of rays from this object each frame to see what lies in front of it. On a
 * touch or mouse press it also casts one ray from the main camera through the pressed screen
 * point. Update picks the input path by platform, then rebuilds frontHits from scratch, so the
 * list holds only the current frame's rays. Nearest-enemy tracking and the two-second Aim gate run
 * only when debugRaysEnabled is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public enum SideType{
	Left, Right, Front, Back
}

public class ColliderSide{
	public GameObject building;
	public SideType side;
	public int Count;
}

public class AutoAim : MonoBehaviour {
	public bool debugRaysEnabled;
	public bool Active = true;
	public int quality = 1;
	public int fovAngle = 90;
	public float fovMaxDistance = 15;
	public LayerMask exceptLayer;
	public List<RaycastHit> frontHits = new List<RaycastHit> ();
	private List<ColliderSide> col = new List<ColliderSide>();
	public List<GameObject> EnemyInVision = new List<GameObject>();
	private int numRays;
	private float currentAngle;
	private Vector3 direction;
	private RaycastHit hit;
	private bool CanAim = true;
	public GameObject NearestEnemy;

	void Start () 
	{
	}

	void Update () {
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android) {
			DetectTouch ();
		}
		else {
			DetectMouse ();
		}

		if (Active) {
			// fovAngle 90 with quality 1 gives 90 rays, starting at -45° and stepping 1° up to
			// +44°; quality 2 gives 180 rays stepping 0.5°. fovAngle/2 is integer division, so a
			// fovAngle of 91 also starts at -45.
			numRays = fovAngle * quality;
			currentAngle = (fovAngle / 2) * -1;
			frontHits.Clear ();
			for (int i = 0; i < numRays; i++) {
				direction = Quaternion.AngleAxis (currentAngle, transform.up) * transform.forward;
				hit = new RaycastHit ();
				// A ray that hits nothing keeps distance 0 and a null transform, but its point is
				// set to the ray's end at full range so gizmos still show it.
				if (!Physics.Raycast (transform.position, direction, out hit, fovMaxDistance, ~exceptLayer))
					hit.point = transform.position + direction * (fovMaxDistance);
				frontHits.Add (hit);
				currentAngle += 1.0f / quality;
			}
			if (debugRaysEnabled && frontHits.Count () > 0) {
				float nearestDistance = float.MaxValue;
				foreach (RaycastHit h in frontHits) {
					if (h.distance <= fovMaxDistance) {
						if (h.transform && h.transform.tag == "Enemy") {
							Debug.DrawLine (transform.position, h.point, Color.red);

							if (nearestDistance > h.distance) {
								nearestDistance = h.distance;
								NearestEnemy = h.transform.gameObject;
							}
							// Aim only clears CanAim for two seconds, so this starts at most one
							// such timer at a time.
							if (CanAim) {
								StartCoroutine (Aim ());
							}
						}
						else {
							Debug.DrawLine (transform.position, h.point, Color.cyan);
						}
					}
				}
			}
		}
	}

	IEnumerator Aim()
	{
		CanAim = false;
		yield return new WaitForSeconds (2f);
		CanAim = true;
	}

	void DetectMouse()
	{
		if (Input.GetMouseButtonDown (0)) {
			GetCursorPosition (Input.mousePosition);
		}
	}

	void GetCursorPosition(Vector3 position)
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (position);
		if (Physics.Raycast (ray, out hit, 50.0f)) {
			Debug.DrawLine (ray.origin, hit.point);
		}
	}

	void DetectTouch()
	{
		int count = Input.touchCount;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				Touch touch = Input.GetTouch (i);
				if (touch.phase == TouchPhase.Began) {
					GetCursorPosition (touch.position);
				}

				if (touch.phase == TouchPhase.Ended) {

				}
				if (touch.phase == TouchPhase.Canceled) {

				}
			}
		}
	}

	void OnDrawGizmosSelected () {
		Gizmos.color = Color.cyan;
		if (debugRaysEnabled && frontHits.Count () > 0) {	
			foreach (RaycastHit h in frontHits) {
				Gizmos.DrawSphere (h.point, 0.08f);
			}
		}
	}
}
