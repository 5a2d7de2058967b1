/*
 * Shows player damage. HurtPlayer lowers GameManager's shared playerHealth, mirrors it in the
 * health bar fill and triggers game over at zero or below. It also flashes a blood overlay that
 * gets stronger as health drops.
 */
using UnityEngine;
using UnityEngine.UI;
public class HUD : MonoBehaviour {

	public Image healthBar;
	public Image bloodSplatter;
	public static HUD _instance;
	public Sprite bulletShoot;
	public Sprite granadeShoot;
	public Sprite gunDisplay;
	public Sprite launcherDisplay;
	public Image shootButton;
	public Image weaponDisplay;
	public Image gunChangeButton;
	public Image zoomBtn;
	public GameObject cursor1;
	public GameObject cursor2;
	public GameObject cursor3;
	public Text bulletsText;
	// Use this for initialization
	void Awake()
	{
		bloodSplatter.GetComponent<Image> ().CrossFadeAlpha (0, 0.01f, false);
	}
	void Start () {
		_instance = this;
	}
	

	public void HurtPlayer(float hurtValue)
	{
		GameManager._instance.playerHealth -= hurtValue;
		
		// Assumes a 0–100 health scale: 76 health fills 0.76 of the bar.
		healthBar.fillAmount = GameManager._instance.playerHealth / 100f;
		
		if(GameManager._instance.playerHealth <= 0)
		{
			GameManager._instance.GameOver ();
		}
		
		// The bands are: 50–100 gives alpha 0.1, 20 up to 50 gives 0.3, and anything else,
		// including health under 20 or above 100, gives 0.5. DisableBlood then fades the overlay
		// out 0.5 s later.
		if(GameManager._instance.playerHealth >= 50 && GameManager._instance.playerHealth <= 100)
		{
			
			bloodSplatter.GetComponent<Image> ().CrossFadeAlpha (0.1f, 0.1f, false);
		}
		
		else if(GameManager._instance.playerHealth < 50 && GameManager._instance.playerHealth >= 20)
		{
			
			bloodSplatter.GetComponent<Image> ().CrossFadeAlpha (0.3f, 0.1f, false);
		}
		
		else
		{
			bloodSplatter.GetComponent<Image> ().CrossFadeAlpha (0.5f, 0.1f, false);
		}
		Invoke ("DisableBlood", 0.5f);
	}

	void DisableBlood()
	{
		bloodSplatter.GetComponent<Image> ().CrossFadeAlpha (0.0f, 0.3f, false);

	}

}
