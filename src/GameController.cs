/*
 * Drives the in-game UI and game state. Fire, reload and weapon-switch input is forwarded to the
 * object named "Weapon Camera". Time.timeScale both freezes play and serves as the flag that says
 * whether the game is paused, lost or finished. Pause, Lose and Finish show their panels and
 * buttons and set timeScale to 0, and Pause and Lose also ask ShowAd for an interstitial. Awake
 * finds the scene objects by name and tag, so they must exist before any other method runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public Text youWinText;
	public Text pauseText;
	public Text pauseTextShadow;
	public Text youLoseText;
	public Text youLoseShadowText;
	public GameObject ReplayButton;
	public GameObject MenuButton;
	public GameObject BackButton;
	public GameObject PauseButton;
	public GameObject target;
	public GameObject PanelPause;
	private GameObject Player;
	private ShowAd AdHelper;
	private bool isFire;
	public GameObject WeaponSelector;
	private int WeaponCount;
	private int WeaponNumber;

	void Awake()
	{
		// timeScale is global and outlives a scene load, so a replay after a pause, loss or win
		// would otherwise start frozen.
		Time.timeScale = 1;
		AdHelper = GetComponent<ShowAd> ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		target = GameObject.Find ("Weapon Camera");
		WeaponSelector = GameObject.Find ("SwitchWeapon");
		Player = GameObject.FindGameObjectWithTag ("Player");
	}
	// Use this for initialization
	void Start () 
	{

	}

	public void SetWeapons(int number)
	{
		WeaponCount = number;
		Debug.Log (number);
	}

	public void ChangeWeapon()
	{			
		WeaponNumber++;
		// Cycles from 0 to WeaponCount-1: with 3 weapons the number goes 1, 2, then back to 0.
		if (WeaponNumber >= WeaponCount) {
			WeaponNumber = 0;
		}
		target.SendMessage ("GetSelectBtn", true);
		WeaponSelector.SendMessage ("SetWeapon", WeaponNumber);
	}

	// Update is called once per frame
	void Update () 
	{
		if (isFire) {
			FireBtn ();
		}

		target.SendMessage ("GetFireBtn", isFire);
	}

	void FireBtn()
	{
	}

	public void ClickUp()
	{
		isFire = false;
	}

	public void ClickDown()
	{
		isFire = true;
		StartCoroutine (Shoot ());
	}

	IEnumerator Shoot()
	{
		target.SendMessage ("GetFireBtnDown", true);
		// WaitForSeconds uses scaled time, so while timeScale is 0 the false message waits until
		// play resumes.
		yield return new WaitForSeconds (0.001f);
		target.SendMessage ("GetFireBtnDown", false);
	}

	void DetectMouse()
	{
		if (Input.GetMouseButtonDown (0)) {
			StartCoroutine (Shoot ());
		}
	}

	public void Reload()
	{
		target.BroadcastMessage ("Reload", SendMessageOptions.DontRequireReceiver);
	}

	public void ShowRVideo()
	{
		AdHelper.PlayUnityVideoAd (isShowVideo => {
			Debug.Log ("RewardedVideo is show:" + isShowVideo);
			// Health is restored only when PlayUnityVideoAd hands on true. Pause then toggles the
			// paused state.
			if (isShowVideo) {
				Pause();
				GameObject.FindGameObjectWithTag("Player").BroadcastMessage ("FullHP");
			}
		});
	}

	public void Finish()
	{
		youWinText.enabled = true;
		ReplayButton.SetActive (true);
		MenuButton.SetActive (true);
		Time.timeScale = 0;
	}

	public void Pause(){
		// Toggles on timeScale alone, so a 0 left by Lose or Finish makes this call resume play.
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
			PanelPause.SetActive (false);
			pauseText.enabled = false;
			pauseTextShadow.enabled = false;
			ReplayButton.SetActive (false);
			MenuButton.SetActive (false);
			BackButton.SetActive (false);
			PauseButton.SetActive (true);
		} else {
			Time.timeScale = 0;
			PanelPause.SetActive (true);
			pauseText.enabled = true;
			pauseTextShadow.enabled = true;
			ReplayButton.SetActive (true);
			MenuButton.SetActive (true);
			BackButton.SetActive (true);
			PauseButton.SetActive (false);
			AdHelper.ShowUnityInterstitial ();
		}
	}

	public void Lose(){
		// Acts only while play runs at normal speed, so repeated calls, or a loss while paused or
		// after Finish, change nothing.
		if (Time.timeScale == 1) {
			PanelPause.SetActive (true);
			youLoseText.enabled = true;
			youLoseShadowText.enabled = true;
			ReplayButton.SetActive (true);
			MenuButton.SetActive (true);
			Time.timeScale = 0;
			AdHelper.ShowUnityInterstitial ();
		}
	}

	public void Menu()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("Menu");
		AdHelper.ShowUnityInterstitial ();
	}

	public void Replay(){
		Player.BroadcastMessage ("UnFreeze");
		Application.LoadLevel ("Game");
	}
}
