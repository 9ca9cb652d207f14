using UnityEngine;

public class MyEnemy : MonoBehaviour {
	
	public int Health;
	
	private void Awake() {
		Health = 100;
	}
	
	private void Start() {

	}
	
	/// <summary>
	/// Health is not clamped, so it can drop below zero.
	/// </summary>
	public void TakeDamage(int dmg) {
		Health -= dmg; 
		SendMessage ("GetDamage");
		// Only the hit that takes Health from above zero to zero or below kills.
		if (Health <= 0 && Health + dmg > 0) {
			SendMessage ("PrepareForDie");
			GameObject.Find ("SpawnController").SendMessage ("ZombieKilled");
			Destroy (gameObject);
		}
	}

	private void Update() {
		
	}
}
