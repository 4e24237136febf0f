/*
 * A pooled enemy that moves at a speed that rises with play time. If it gets within 130 units of
 * the origin it costs one life; if the object named Penguin touches it first it awards a score
 * that depends on its type. Awake builds a private pair of eat effects and a private pair of
 * damage effects, hidden under the shared effect container. Either exit deactivates the fish and
 * replays one pair at its position, and OnEnable rerolls the type each time the pool reactivates
 * it.
 */
using UnityEngine;

[System.Serializable]
public class Fish : ExGameObject
{
	private MainUI mainUI;
	private PlayerController playerController;
	private float speed = 100.0f;
	private int type;
	/// <summary>
	/// Points for each type, indexed by type; its length also bounds the random type roll.
	/// </summary>
	private int[] typeScore = new int[] {120, 90, 75, 100, 150, 135, 60};

	private ExGameObject effect1;
	private ExGameObject effect2;

	private ExGameObject damageEffect1;
	private ExGameObject damageEffect2;
	private Transform effectContainer;

	public override void Awake()
	{
		base.Awake();
		mainUI = (MainUI)Camera.main.GetComponent(typeof(MainUI));
		playerController = (PlayerController)GameObject.Find("/Game/GamePlay/Player").GetComponent(typeof(PlayerController));

		effectContainer = GameObject.Find("/Game/GamePlay/Effect").transform;

		// load eat effect
		var e1 = Resources.Load("Prefabs/EatEffect1") as GameObject;
		// Each fish owns its own effect instances, so replaying them only moves and reshows these
		// objects instead of spawning new ones.
		effect1 = ((GameObject)MonoBehaviour.Instantiate(e1)).AddComponent<ExGameObject>();
		effect1._transform.parent = effectContainer;
		effect1._sprite.enabled = false;

		var e2 = Resources.Load("Prefabs/EatEffect2") as GameObject;
		effect2 = ((GameObject)MonoBehaviour.Instantiate(e2)).AddComponent<ExGameObject>();
		effect2._transform.parent = effectContainer;
		effect2._sprite.enabled = false;

		// load damage effect
		var e3= Resources.Load("Prefabs/DamageEffect1") as GameObject;
		damageEffect1 = ((GameObject)MonoBehaviour.Instantiate(e3)).AddComponent<ExGameObject>();
		damageEffect1._transform.parent = effectContainer;
		damageEffect1._sprite.enabled = false;

		var e4= Resources.Load("Prefabs/DamageEffect2") as GameObject;
		damageEffect2 = ((GameObject)MonoBehaviour.Instantiate(e4)).AddComponent<ExGameObject>();
		damageEffect2._transform.parent = effectContainer;
		damageEffect2._sprite.enabled = false;
	}

	public override void Update()
	{
		if(!GloVar.isPlaying) return;
		
		// Ramps from 120 to 160 over the first 60 seconds of GloVar.currentTime, e.g. 140 at 30
		// seconds, then holds 160.
		speed = GameManager.linearEasing(120.0f, 160.0f, 60.0f);
		_transform.Translate(Utils.Angle2Vector(_rotation+90, speed * Time.deltaTime), Space.World);
		
		// Reaching within radius 130 of the origin counts as a hit: the fish is pulled out of play
		// and the player loses one life.
		if(_position.magnitude < 130)
		{
			_active = false;
			
			// damage
			damageEffect1._position = _position;
			damageEffect1._sprite.enabled = true;
			damageEffect1._animation.PlayDefault();
			
			damageEffect2._position = _position;
			damageEffect2._sprite.enabled = true;
			damageEffect2._animation.PlayDefault();
			
			mainUI.UpdateLife(-1);
			AudioManager.PlaySound("damage");
		}
	}
	
	public override void OnEnable()
	{
		// Random.Range with ints excludes the upper bound, giving one of the entries of typeScore.
		type = Random.Range(0, typeScore.Length);
		_animation.SetFrame("FishType", type);
	}
	
	public override void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Penguin")
		{
			mainUI.UpdateScore(typeScore[type]);
			playerController.EatFish();
			
			_active = false;
			
			// effect
			effect1._position = _position;
			effect1._sprite.enabled = true;
			effect1._animation.PlayDefault();
			
			effect2._position = _position;
			effect2._sprite.enabled = true;
			effect2._animation.PlayDefault();
		}
	}
}
