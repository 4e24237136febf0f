using UnityEngine;

public class ExTween
{
	/// <summary>
	/// Bounces both axes of the sprite's scale from one value to the other in half a second, through
	/// iTween on the sprite's object, so iTween.Stop on it or a parent ends the bounce.
	/// </summary>
	public static void ScaleBounce(exSprite sprite, float from, float to)
	{
		iTween.ValueTo(sprite.gameObject, iTween.Hash("from", from, "to", to, "time", 0.5f, "easetype", "easeOutBounce",
			"onupdate", (System.Action<object>)(value => sprite.scale = new Vector2((float)value, (float)value))));
	}
}
