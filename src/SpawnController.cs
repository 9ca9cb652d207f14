/*
 * Runs the zombie waves through static counters: wave N expects MaxCountZombie * N kills, and each
 * ZombieKilled message counts one. When kills reach that target the next wave starts, which resets
 * the kill count and TPSA_AI_Eyes.counter and shows "Wave N" for three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpawnController : MonoBehaviour {

	public static int CurrentWaveNumber; // Current wave number
	public Text WaveInfoLable;
	public Text WaveLabel;
	public Text WaveLabelShadow;
	public static int LiveZombie; 
	public static int DeadZombie;
	public static int MaxCountZombie = 5;

	// Use this for initialization
	void Start () {
		CurrentWaveNumber = 0;
		StartWave ();
	}

	void ZombieKilled()
	{
		DeadZombie ++;
		if (LiveZombie == DeadZombie) {
			StartWave();
		}
	}

	void StartWave()
	{
		CurrentWaveNumber ++;
		TPSA_AI_Eyes.counter = 0;
		DeadZombie = 0;
		// With the default of 5, wave 3 needs 15 kills.
		LiveZombie = MaxCountZombie * CurrentWaveNumber;
		StartCoroutine (ShowWave ());
	}
	
	IEnumerator ShowWave()
	{
		WaveLabel.text = "Wave " + CurrentWaveNumber;
		WaveLabel.enabled = true;
		WaveLabelShadow.enabled = true;
		yield return new WaitForSeconds (3);
		WaveLabel.enabled = false;
		WaveLabelShadow.enabled = false;

	}

	// Update is called once per frame
	void Update () {
		WaveInfoLable.text = DeadZombie.ToString() + "/" + LiveZombie.ToString(); 
		WaveLabelShadow.text = WaveLabel.text;
	}
}
