/*
 * Touch or mouse zones that steer the player through the static PlayerController.MoveDirection.
 * The object named LeftControl sets 1 and RightControl sets -1 on press or on entering the zone,
 * and leaving or releasing sets 0 whatever the object's name.
 */
using UnityEngine;

[System.Serializable]
public class GameControl : MonoBehaviour
{
	public GameObject myGameObject;

	public virtual void Awake()
	{
		myGameObject = gameObject;
	}
	
	public virtual void OnMouseDown()
	{
		print("down:"+myGameObject.name);
		if(myGameObject.name == "LeftControl")
		{
			PlayerController.MoveDirection = 1;
		}
		else if(myGameObject.name == "RightControl")
		{
			PlayerController.MoveDirection = -1;
		}
	}
	
	public virtual void OnMouseEnter()
	{
		print("Enter:"+myGameObject.name);
		if(myGameObject.name == "LeftControl")
		{
			PlayerController.MoveDirection = 1;
		}
		else if(myGameObject.name == "RightControl")
		{
			PlayerController.MoveDirection = -1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		print("Exit:"+myGameObject.name);
		PlayerController.MoveDirection = 0;
	}
	
	public virtual void OnMouseUp()
	{
		print("up:"+myGameObject.name);
		PlayerController.MoveDirection = 0;
	}
}
