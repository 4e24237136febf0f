/*
 * Runs a play session. Awake fills fixed pools of 40 fish, 7 obstacles and 1 mushroom, and Update,
 * only while GloVar.isPlaying, advances GloVar.currentTime and fires spawn rounds on a random
 * timer. Each round tries an obstacle first, spawns a fish only when no obstacle was placed, and
 * then tries a mushroom separately. linearEasing reads currentTime, so every ramped value here and
 * in Fish restarts when InitGame zeroes it.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour
{
	private MainUI mainUI;
	private float spawnTime = 0.0f;
	/// <summary>
	/// spawnSpeed starts at 0, so the first playing frame with a nonzero deltaTime already runs a
	/// spawn round.
	/// </summary>
	private float spawnSpeed = 0.0f;
	private Transform container;
	
	private Fish[] fishs;
	private Obstacle[] obstacles;
	private Mushroom[] mushrooms;
	
	public virtual void Awake()
	{
		mainUI = (MainUI)Camera.main.GetComponent(typeof(MainUI));
		container = GameObject.Find("/Game/GamePlay").transform;
		
		cacheFishs(40, Resources.Load("Prefabs/fish") as GameObject);
		cacheObstacles(7, Resources.Load("Prefabs/Obstacle") as GameObject);
		cacheMushrooms(1, Resources.Load("Prefabs/Mushroom") as GameObject);
	}
	
	public virtual void Start()
	{
		InitGame();
	}
	
	public virtual void InitGame()
	{
		var i = 0;
		for(i = 0; i < fishs.Length; i++)
		{
			if(fishs[i]._active) fishs[i]._active = false;
		}
		
		for(i = 0; i < obstacles.Length; i++)
		{
			if(obstacles[i]._active) obstacles[i]._active = false;
		}
		
		for(i = 0; i < mushrooms.Length; i++)
		{
			if(mushrooms[i]._active) mushrooms[i]._active = false;
		}
		
		GloVar.currentTime = 0;
	}
	
	public virtual void Update()
	{
		if(!GloVar.isPlaying) return;
		
		GloVar.currentTime += Time.deltaTime;
		
		spawnTime += Time.deltaTime;
		if(spawnTime > spawnSpeed)
		{
			// Resetting to 0 instead of subtracting drops any overshoot past spawnSpeed.
			spawnTime = 0;

			if(generateObstacle())
			{
				// An obstacle round gives a shorter gap: 2.0 to 3.0 seconds at the start,
				// narrowing to 0.6 to 0.8 after 60 seconds.
				spawnSpeed = Random.Range(linearEasing(2.0f, 0.6f, 60.0f), linearEasing(3.00f, 0.8f, 60.0f));
			}
			else
			{
				// A fish round waits 2.5 to 3.5 seconds at first; both ends converge on 1.7, so
				// after 60 seconds the gap is fixed at 1.7.
				spawnSpeed = Random.Range(linearEasing(2.50f, 1.7f, 60.0f), linearEasing(3.50f, 1.7f, 60.0f));
				generateSpawn();
			}
			
			generateMushroom();
		}
	}
	
	public virtual void cacheFishs(int num, GameObject fishPrefab)
	{
		fishs = new Fish[num];
		for(var i = 0; i < num; i++)
		{
			fishs[i] = ((Fish)((GameObject)MonoBehaviour.Instantiate(fishPrefab)).GetComponent(typeof(Fish)));
			fishs[i]._transform.parent = container;
			fishs[i]._active = false;
		}
	}
	
	public virtual void cacheObstacles(int num, GameObject obstaclePrefab)
	{
		obstacles = new Obstacle[num];
		for(var i = 0; i < num; i++)
		{
			obstacles[i] = ((Obstacle)((GameObject)MonoBehaviour.Instantiate(obstaclePrefab)).GetComponent(typeof(Obstacle)));
			obstacles[i]._transform.parent = container;
			obstacles[i]._active = false;
		}
	}
	
	public virtual void cacheMushrooms(int num, GameObject mushroomPrefab)
	{
		mushrooms = new Mushroom[num];
		for(var i = 0; i < num; i++)
		{
			mushrooms[i] = ((Mushroom)((GameObject)MonoBehaviour.Instantiate(mushroomPrefab)).GetComponent(typeof(Mushroom)));
			mushrooms[i]._transform.parent = container;
			mushrooms[i]._active = false;
		}
	}
	
	private void generateSpawn()
	{
		// Activates only the first idle fish; with all 40 in play the round spawns nothing.
		for(var i = 0; i < fishs.Length; i++)
		{
			if(!fishs[i]._active)
			{
				var angle = Random.Range(0, 360);
				
				// Places the fish on a ring of radius 600 at a whole-degree angle from 0 to 359,
				// rotated a quarter turn from that angle.
				fishs[i]._position = Utils.Angle2Vector(angle, 600);
				fishs[i].SetRotation(angle+90);
				fishs[i]._active = true;
				break;
			}
		}
	}
	
	private bool generateObstacle()
	{
		// The obstacle chance ramps from 0.1 to 0.5 over 300 seconds, e.g. 0.3 at 150 seconds; a
		// failed roll or a full pool returns false.
		if(Random.value < linearEasing(0.1f, 0.5f, 300.0f))
		{
			for(var i = 0; i < obstacles.Length; i++)
			{
				if(!obstacles[i]._active)
				{
					var angle = Random.Range(0, 360);
					
					obstacles[i]._position = Utils.Angle2Vector(angle, 600);
					obstacles[i].SetRotation(angle+90);
					obstacles[i]._active = true;
					return true;
				}
			}
		}
		
		return false;
	}
	
	private bool generateMushroom()
	{
		if(Random.value < linearEasing(0.1f, 0.4f, 300.0f))
		{
			for(var i = 0; i < mushrooms.Length; i++)
			{
				if(!mushrooms[i]._active)
				{
					var angle = Random.Range(0, 360);
					
					mushrooms[i]._position = Utils.Angle2Vector(angle, 600);
					mushrooms[i].SetRotation(angle+90);
					mushrooms[i]._active = true;
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Interpolates linearly from b toward c across the first d seconds of play time, and returns c
	/// from then on.
	/// </summary>
	public static float linearEasing(float b, float c, float d)
	{
		var t = GloVar.currentTime;
		if (t < d)
		{
			return (((c - b) * t) / d) + b;
		}
		else
		{
			return c;
		}
	}
	
}
