/*
 * Fills the image from 0 to 1 over waitTime seconds while coolingDown, then empties it and
 * disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunReloadImage : MonoBehaviour {

	public Image loadingImage;
	public bool coolingDown;
	public float waitTime = 3.4f;

	void Update () 
	{      
		if (coolingDown)
		{        
			loadingImage.fillAmount += 1.0f / waitTime * Time.deltaTime;

			if (loadingImage.fillAmount >= 1)
			{
				loadingImage.fillAmount = 0;
				GetComponent<GunReloadImage>().enabled = false;
			}
		}   
	}
	
}
