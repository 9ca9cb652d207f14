using UnityEngine;
using UnityEngine.UI;

public class MyAmmo : MonoBehaviour {
	
	private Text AmmoLabel;
	private string _text = string.Empty;
	
	private void Start() {
		AmmoLabel = GetComponent<Text>(); //get a reference to the event gui overlay element
	}
	
	/// <summary>
	/// Message receiver. The label shows the last text received, prefixed with "Ammo: ".
	/// </summary>
	private void AmmoInfo(string text) {
		_text = text;
	}
	
	private void Update() {
		AmmoLabel.text = "Ammo: " + _text; //update the gui overlay element with the ammo info
	}
}
