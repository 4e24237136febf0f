using UnityEngine;

public class Utils
{
	/// <summary>
	/// The vector of the given length at the angle in degrees, counted from the x axis toward y;
	/// Angle2Vector(90, 600) is (0, 600).
	/// </summary>
	public static Vector3 Angle2Vector(float angle, float length)
	{
		var radians = angle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(radians) * length, Mathf.Sin(radians) * length, 0);
	}
	
	/// <summary>
	/// The screen's width over its height, about 1.777 at 16:9.
	/// </summary>
	public static float AspectRatio
	{
		get { return (float)Screen.width / Screen.height; }
	}
}
