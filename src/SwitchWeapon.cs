using UnityEngine;

/// <summary>
/// Shows the icon of the current weapon and hides the others.
/// </summary>
public class SwitchWeapon : MonoBehaviour {

	public GameObject[] Icons;

	void SetWeapon(int number)
	{
		for (int i = 0; i < Icons.Length; i++) {
			Icons [i].SetActive (i == number);
		}
	}
}
