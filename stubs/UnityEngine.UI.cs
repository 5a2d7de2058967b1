// Stand-in for Unity's UI (namespace UnityEngine.UI): nothing is drawn; Image and Text keep the
// values the game sets, and the alpha that CrossFadeAlpha last aimed at.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		/// <summary>The alpha that the last CrossFadeAlpha aims at.</summary>
		public float alpha = 1;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
