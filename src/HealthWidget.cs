/*
 * Shows the last health value passed to GetHP on a slider, and flashes a warning icon with a
 * shadow while that value is under 70.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthWidget : MonoBehaviour {

	private GameObject player;
	public Slider hp_bar;
	private float _health;
	public Image shadow;
	public GameObject Live_icon;
	private Animator animator;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		shadow.enabled = false;
		animator = Live_icon.GetComponent<Animator>();
	}
	
	private void GetHP(float health)
	{
		_health = health;
	}

	private void GoAnimation()
	{
		shadow.enabled = true;
		animator.enabled = true;
	}

	private void TurnOffAnimation()
	{
		shadow.enabled = false;
		animator.enabled = false;
		RectTransform loc = Live_icon.GetComponent<RectTransform> ();
		loc.localScale = Vector3.one;		
	}

	// Update is called once per frame
	void Update () {

		// Health 55 gives 0.55 and starts the icon. _health starts at 0, so the warning shows
		// until GetHP is first called.
		hp_bar.value = _health / 100;
		if (_health < 70) {
			GoAnimation();
		} else {
			TurnOffAnimation ();
		}
	}
}
