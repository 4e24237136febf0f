using UnityEngine;

/// <summary>
/// A full-screen overlay of one colour, drawn in OnGUI, whose alpha goes from fromAlpha to toAlpha over
/// the seconds after the delay; then it removes itself, unless keep is set.
/// </summary>
[System.Serializable]
public class ScreenFade : MonoBehaviour
{
	private Color color;
	private float fromAlpha;
	private float toAlpha;
	private float seconds;
	private float delay;
	private bool keep;
	private float elapsed;
	
	[System.NonSerializedAttribute]
	public float alpha;
	
	public static void Fade(Color color, float fromAlpha, float toAlpha, float seconds, float delay, bool keep)
	{
		var fade = new GameObject("ScreenFade").AddComponent<ScreenFade>();
		fade.color = color;
		fade.fromAlpha = fromAlpha;
		fade.toAlpha = toAlpha;
		fade.seconds = seconds;
		fade.delay = delay;
		fade.keep = keep;
		fade.alpha = fromAlpha;
	}
	
	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		if(elapsed < delay) return;
		
		alpha = fromAlpha + (toAlpha - fromAlpha) * Mathf.Clamp01((elapsed - delay) / seconds);
		if(elapsed >= delay + seconds && !keep) Destroy(gameObject);
	}
	
	public virtual void OnGUI()
	{
		GUI.color = new Color(color.r, color.g, color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture, ScaleMode.StretchToFill);
	}
}
