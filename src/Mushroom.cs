/*
 * Moves a pickup each frame along a direction built from its rotation plus 90 degrees, and clears
 * _active once the length of its position falls below 130. When the object named Penguin touches
 * it, it calls TurnBig on the player, clears _active and replays two eat effects at its spot. The
 * effect objects are made once in Awake and kept hidden until a hit.
 */
using System;
using UnityEngine;


[Serializable]
public class Mushroom : ExGameObject
{
	private MainUI mainUI;

	private PlayerController playerController;

	private float speed = 360f;

	private ExGameObject effect1;

	private ExGameObject effect2;

	private Transform effectContainer;

	public override void Awake()
	{
		base.Awake();
		mainUI = (MainUI)Camera.main.GetComponent(typeof(MainUI));
		playerController = (PlayerController)GameObject.Find("/Game/GamePlay/Player").GetComponent(typeof(PlayerController));
		effectContainer = GameObject.Find("/Game/GamePlay/Effect").transform;
		GameObject original = Resources.Load("Prefabs/EatEffect1") as GameObject;
		// Each instance instantiates its own pair of effect objects, so every mushroom replays
		// only its own effects when hit.
		effect1 = ((GameObject)UnityEngine.Object.Instantiate(original)).AddComponent<ExGameObject>();
		effect1._transform.parent = effectContainer;
		effect1._sprite.enabled = false;
		GameObject original2 = Resources.Load("Prefabs/EatEffect2") as GameObject;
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

		_transform.Translate(Utils.Angle2Vector(_rotation + 90f, speed * Time.deltaTime), Space.World);
		if (_position.magnitude < 130f)
		{
			_active = false;
		}
	}

	public override void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Penguin")
		{
			playerController.TurnBig();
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
