using UnityEngine;

public class MenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Game(){
		// LoadLevel finds the scene only if it is listed in the build settings.
		Application.LoadLevel ("game");
	}
}
