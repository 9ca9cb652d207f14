/*
 * Each zombie plays a random voice clip after a random delay of 0 to 9 seconds, and destroys
 * itself once it is more than 150 units from the player.
 */
using UnityEngine;

public class Zombie : MonoBehaviour {

	private GameObject Player;
	private float Distance;
	public AudioClip[] voice;
	private AudioSource audioSource;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player");
		audioSource = GetComponent<AudioSource> ();
		Invoke ("SayHello", Random.Range(0,10));
	}
	
	void SayHello()
	{
		audioSource.PlayOneShot (voice [Random.Range(0,voice.Length)]);
	}

	// Update is called once per frame
	void Update () {
		Distance = Vector3.Distance (Player.transform.position,transform.position);
		if (Distance > 150f) {
			Destroy(gameObject);
		}
	}
}
