// Stand-in for the ad SDK's cross-promotion buttons prefab: there are no buttons to hide here.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;
	public bool buttonsHidden;

	void Awake()
	{
		mee = this;
	}

	public void HideButtons()
	{
		buttonsHidden = true;
	}
}
