using UnityEngine;

[System.Serializable]
public class Weapon {
	public int Damage;
	public int ClipSize;
	public float TimeBetweenShots;
	public int Rounds;
}

/// <summary>
/// Sits on the weapon camera and takes GameController's button messages. A shot uses a round and
/// sends TakeDamage to what lies along the camera's forward.
/// </summary>
public class WeaponController : MonoBehaviour {

	public Weapon[] Weapons;
	public GameController Controller;
	public GameObject AmmoLabel;
	public float Range = 100;
	private int current;
	private float wait;

	void Start () {
		foreach (Weapon w in Weapons) {
			w.Rounds = w.ClipSize;
		}
		Controller.SetWeapons (Weapons.Length);
		ShowAmmo ();
	}

	void Update () {
		wait -= Time.deltaTime;
	}

	void GetFireBtn(bool isFire)
	{
		if (isFire && wait <= 0) {
			Fire ();
		}
	}

	void GetFireBtnDown(bool isDown)
	{
		if (isDown) {
			Fire ();
		}
	}

	// Same order as GameController.ChangeWeapon counts: 1, 2, ..., 0.
	void GetSelectBtn(bool isSelect)
	{
		if (isSelect) {
			current = (current + 1) % Weapons.Length;
			ShowAmmo ();
		}
	}

	void Reload()
	{
		Weapons [current].Rounds = Weapons [current].ClipSize;
		ShowAmmo ();
	}

	void Fire()
	{
		Weapon w = Weapons [current];
		if (w.Rounds > 0) {
			w.Rounds--;
			wait = w.TimeBetweenShots;
			RaycastHit hit;
			if (Physics.Raycast (transform.position, transform.forward, out hit, Range)) {
				hit.transform.SendMessage ("TakeDamage", w.Damage, SendMessageOptions.DontRequireReceiver);
			}
			ShowAmmo ();
		}
	}

	void ShowAmmo()
	{
		AmmoLabel.SendMessage ("AmmoInfo", Weapons [current].Rounds + "/" + Weapons [current].ClipSize);
	}
}
