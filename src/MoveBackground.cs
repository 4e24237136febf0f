/*
 * Slowly spins four named child layers about their local z axis, each at its own rate, while time
 * is not fully stopped.
 */
using UnityEngine;

[System.Serializable]
public class MoveBackground : MonoBehaviour
{
	private Transform myTransform;
	private Transform[] bgLayer;
	private string[] bgLayerName = new string[] {"Planet", "background2", "background3", "background4"};
	private float[] layerSpeed = new float[] {0.2f, 1.5f, 0.15f, 0.4f};
	
	public virtual void Awake()
	{
		myTransform = transform;
		bgLayer = new Transform[bgLayerName.Length];
		
		for(var i = 0; i < bgLayer.Length; i++)
		{
			bgLayer[i] = myTransform.Find(bgLayerName[i]);
		}
	}
	
	public virtual void Update()
	{
		if(Time.timeScale == 0) return;
		
		for(var i = 0; i < bgLayer.Length; i++)
		{
			var angles = bgLayer[i].localEulerAngles;
			// The turn is per frame, not scaled by deltaTime: background2 turns 0.15 degrees a
			// frame, which is 9 degrees a second at 60 fps.
			angles.z  = angles.z - 0.1f * layerSpeed[i];
			bgLayer[i].localEulerAngles = angles;
		}
	}
}
