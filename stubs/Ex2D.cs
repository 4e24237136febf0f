// Stand-in for ex2D, the sprite plug-in: there is no renderer, so nothing is drawn; each
// component keeps what it would show, for the start's screen text and the tests.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Vector2 scale = new Vector2(1, 1);
}

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
}

public class exSpriteAnimation : MonoBehaviour
{
	public string defaultAnimation;
	/// <summary>The clip and frame shown.</summary>
	public string clip;
	public int frame;

	public void Play(string name)
	{
		clip = name;
		frame = 0;
	}

	public void PlayDefault() { Play(defaultAnimation); }

	public void SetFrame(string name, int index)
	{
		clip = name;
		frame = index;
	}
}
