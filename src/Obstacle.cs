/*
 * Moves a hazard along its rotation plus 90 degrees at a speed recomputed every frame, and clears
 * _active once the length of its position falls below 130. Each time it is enabled it picks one of
 * two looks and sets a matching collider radius. When the object named Penguin touches it, it
 * takes one life through MainUI, plays the player's damage reaction and shows two damage effects
 * at its position.
 */
using System;
using UnityEngine;


[Serializable]
public class Obstacle : ExGameObject
{
	private MainUI mainUI;

	private PlayerController playerController;

	private float speed = 100f;

	private int type;

	private SphereCollider sphereCollider;

	private ExGameObject effect1;

	private ExGameObject effect2;

	private Transform effectContainer;

	public override void Awake()
	{
		base.Awake();
		mainUI = (MainUI)Camera.main.GetComponent(typeof(MainUI));
		playerController = (PlayerController)GameObject.Find("/Game/GamePlay/Player").GetComponent(typeof(PlayerController));
		sphereCollider = collider as SphereCollider;
		effectContainer = GameObject.Find("/Game/GamePlay/Effect").transform;
		GameObject original = Resources.Load("Prefabs/DamageEffect1") as GameObject;
		effect1 = ((GameObject)UnityEngine.Object.Instantiate(original)).AddComponent<ExGameObject>();
		effect1._transform.parent = effectContainer;
		effect1._sprite.enabled = false;
		GameObject original2 = Resources.Load("Prefabs/DamageEffect2") as GameObject;
		effect2 = ((GameObject)UnityEngine.Object.Instantiate(original2)).AddComponent<ExGameObject>();
		effect2._transform.parent = effectContainer;
		effect2._sprite.enabled = false;
	}

	public override void Update()
	{
		if (!GloVar.isPlaying)
		{
			return;
		}

		// The 100 set on the field is overwritten here before any movement, so only the eased
		// value drives the speed.
		speed = GameManager.linearEasing(120f, 160f, 60f);
		_transform.Translate(Utils.Angle2Vector(_rotation + 90f, speed * Time.deltaTime), Space.World);
		if (_position.magnitude < 130f)
		{
			_active = false;
		}
	}

	public override void OnEnable()
	{
		// Range with int bounds excludes the upper bound, so type is 0 or 1; type 0 gets radius 18
		// and type 1 gets radius 25, in step with the frame set on ObstacleType.
		type = UnityEngine.Random.Range(0, 2);
		_animation.SetFrame("ObstacleType", type);
		if (type == 0)
		{
			sphereCollider.radius = 18f;
		}
		else if (type == 1)
		{
			sphereCollider.radius = 25f;
		}
	}

	public override void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Penguin")
		{
			mainUI.UpdateLife(-1);
			playerController.EatObstacle();
			_active = false;
			effect1._position = _position;
			effect1._sprite.enabled = true;
			effect1._animation.PlayDefault();
			effect2._position = _position;
			effect2._sprite.enabled = true;
			effect2._animation.PlayDefault();
		}
	}
}
