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
	}

	private void Update() {
		
	}
}
