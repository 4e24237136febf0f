// Stand-in for iTween, the tween plug-in: ValueTo moves a number from "from" to "to" over "time"
// seconds of scaled time with the named ease and hands each value to "onupdate"; Stop ends the
// tweens on an object and its children.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private float from, to, time, elapsed;
	private string easetype;
	private Action<object> onupdate;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.easetype = (string)args["easetype"];
		tween.onupdate = (Action<object>)args["onupdate"];
	}

	public static void Stop(GameObject target)
	{
		foreach(iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
		foreach(Transform child in target.transform) Stop(child.gameObject);
	}

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / time);
		onupdate(from + (to - from) * Ease(t));
		if(t >= 1)
		{
			enabled = false;
			Destroy(this);
		}
	}

	private float Ease(float t)
	{
		if(easetype != "easeOutBounce") return t;
		if(t < 1 / 2.75f) return 7.5625f * t * t;
		if(t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if(t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
