/*
 * Walks the zombie toward the player each frame while move is set. Attack and hit-reaction
 * coroutines pause that walk, and Unity starts them when their names arrive as messages.
 */
using UnityEngine;
using System.Collections;

public class ZombieMovement : MonoBehaviour {
	
	private GameObject Player;
	private NavMeshAgent navAgent;
	private Animation animation;
	public float DistanceForAttack;
	public float AttackDamage = 10;
	private bool move = true;
	private float Distance;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag ("Player");
		navAgent = GetComponent<NavMeshAgent> ();
		animation = gameObject.GetComponentInChildren<Animation>();
		
	}
	
	// Update is called once per frame
	void Update () {
		Distance = Vector3.Distance (Player.transform.position, transform.position);

		// Sent while the zombie is within stopping distance and not already attacking or hit.
		if (move && Distance < navAgent.stoppingDistance) {
			BroadcastMessage ("preAttack");
		}
		if (move) {
			navAgent.SetDestination(Player.transform.position);
			animation.Play("walk1");
		}
	}

	IEnumerator preAttack()
	{
		// Clearing move stops Update from re-sending preAttack and from overriding this animation
		// during the one-second wind-up.
		move = false;	
		navAgent.Stop();
		animation.Play("attack1");
		yield return new WaitForSeconds (1f);
		// Attack reuses Distance from the last Update, so a player who stepped out of
		// DistanceForAttack during the wind-up takes no damage.
		BroadcastMessage ("Attack");
		move = true;
		navAgent.Resume();
	}

	/// <summary>
	/// Hurts the player within DistanceForAttack.
	/// </summary>
	void Attack()
	{
		if (Distance <= DistanceForAttack) {
			Player.SendMessage ("TakeDamage", AttackDamage);
		}
	}

	IEnumerator GetDamage()
	{
		move = false;	
		navAgent.Stop();
		animation.Play("hit");
		yield return new WaitForSeconds (0.8f);
		move = true;
		navAgent.Resume();
	}

	private void PrepareForDie()
	{
		// A spawned "Zombie_fat(Clone)" loads "Prefab/Zombie_dead/Zombie_fat" for its corpse.
		string modelName = this.gameObject.name.Replace ("(Clone)", string.Empty);
		Instantiate (Resources.Load ("Prefab/Zombie_dead/" + modelName), transform.position, transform.rotation);
	}
}
