using UnityEngine;

public class SubMenuController : MonoBehaviour {

	public GameObject tmpBtn;
	private int height = 90;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Only logs the level number it receives.
	/// </summary>
	public void SetLevel(int i)
	{
		Debug.Log (i);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
