using UnityEngine;

/// <summary>
/// Base of the pooled objects (Fish, Obstacle, Mushroom) and of the effects: caches the object's
/// transform, sprite and animation, and gets or sets whether it is active, where it is and its angle.
/// </summary>
[System.Serializable]
public class ExGameObject : MonoBehaviour
{
	[System.NonSerializedAttribute]
	public Transform _transform;
	
	[System.NonSerializedAttribute]
	public exSprite _sprite;
	
	[System.NonSerializedAttribute]
	public exSpriteAnimation _animation;
	
	// The pools switch objects on and off through this, and OnEnable runs again on each spawn.
	public bool _active
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}
	
	public Vector3 _position
	{
		get { return _transform.position; }
		set { _transform.position = value; }
	}
	
	public float _rotation
	{
		get { return _transform.localEulerAngles.z; }
	}
	
	public virtual void Awake()
	{
		_transform = transform;
		_sprite = GetComponent<exSprite>();
		_animation = GetComponent<exSpriteAnimation>();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
	}
	
	public virtual void SetRotation(float angle)
	{
		_transform.localEulerAngles = new Vector3(0, 0, angle);
	}
}
