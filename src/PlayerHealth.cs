using UnityEngine;

/// <summary>
/// The player's health, 0 to 100, shown through HealthWidget.GetHP. At 0 the player freezes and
/// takes no more damage, and the game is lost.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	public float Health = 100;
	public GameObject HealthBar;
	public GameController Controller;
	private bool freeze;

	void Start () {
		HealthBar.SendMessage ("GetHP", Health);
	}

	void TakeDamage(float damage)
	{
		if (!freeze) {
			Health -= damage;
			if (Health <= 0) {
				Health = 0;
				freeze = true;
				Controller.Lose ();
			}
			HealthBar.SendMessage ("GetHP", Health);
		}
	}

	void FullHP()
	{
		UnFreeze ();
		Health = 100;
		HealthBar.SendMessage ("GetHP", Health);
	}

	void UnFreeze()
	{
		freeze = false;
	}
}
