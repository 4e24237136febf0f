/*
 * Rotates the player around its pivot from the horizontal axis on desktop, or from screen-half
 * touches on iPhone and Android, faster while big. TurnBig starts a seven-second big state with a
 * larger collider; Update counts it down and calls TurnSmall, which shrinks the sprite and, 0.5 s
 * later, ResetSmall restores the small state. The eat methods play a sound and a short eat
 * animation that a delayed PlayDefault ends, and InitGame cancels pending invokes and tweens to
 * reset the player.
 */
using System;
using UnityEngine;


[Serializable]
public class PlayerController : MonoBehaviour
{
	private Transform myTransform;

	private GameObject myGameObject;

	private exSprite mySprite;

	private exSpriteAnimation myAnimation;

	private SphereCollider sphereCollider;

	private float movementSpeed = 90f;

	private float addOnSpeed;

	private bool isTurnBig;

	private float turnBigTime;

	private float screenWidth;

	[NonSerialized]
	public static int MoveDirection;

	public virtual void Awake()
	{
		myTransform = transform;
		myGameObject = gameObject;
		mySprite = transform.Find("Penguin").GetComponent<exSprite>();
		myAnimation = transform.Find("Penguin").GetComponent<exSpriteAnimation>();
		sphereCollider = transform.Find("Penguin").collider as SphereCollider;
		if (Utils.AspectRatio > 1.5f)
		{
			// Wider screens get extra turning speed: an aspect ratio of 1.777 adds (0.277 / 0.277)
			// * 40 = 40, while ratios at or below 1.5 add nothing.
			addOnSpeed = (Utils.AspectRatio - 1.5f) / 0.277f * 40f;
		}

		screenWidth = Screen.width;
	}

	public virtual void Update()
	{
		if (!GloVar.isPlaying)
		{
			return;
		}

		if (turnBigTime > 0)
		{
			turnBigTime -= Time.deltaTime;
			if (turnBigTime <= 0)
			{
				TurnSmall();
			}
		}

		if (isTurnBig)
		{
			movementSpeed = 200f + addOnSpeed * 1.5f;
		}
		else
		{
			movementSpeed = 120f + addOnSpeed;
		}

		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
		{
			myTransform.Rotate(0, 0, Input.GetAxis("Horizontal") * Time.deltaTime * movementSpeed);
		}
		else
		{
			MoveDirection = 0;
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
				{
					// A touch on the right half sets -1 and one on the left half sets 1; with
					// several active touches the last one in the array wins, and with none the
					// player does not turn.
					if (touch.position.x > screenWidth / 2f)
					{
						MoveDirection = -1;
					}
					else
					{
						MoveDirection = 1;
					}
				}
			}

			myTransform.Rotate(0, 0, MoveDirection * Time.deltaTime * movementSpeed);
		}
	}

	public virtual void InitGame()
	{
		Quaternion localRotation = myTransform.localRotation;
		localRotation.z = 0;
		myTransform.localRotation = localRotation;
		isTurnBig = false;
		turnBigTime = 0;
		sphereCollider.radius = 25f;
		CancelInvoke("PlayDefault");
		CancelInvoke("ResetSmall");
		iTween.Stop(myGameObject);
		mySprite.scale = new Vector2(0.7f, 0.7f);
	}

	public virtual void TurnBig()
	{
		AudioManager.PlaySound("grow");
		// Cancelling a pending ResetSmall keeps an earlier shrink from ending this new big state
		// early.
		CancelInvoke("ResetSmall");
		isTurnBig = true;
		turnBigTime = 7f;
		sphereCollider.radius = 40f;
		iTween.Stop(myGameObject);
		ExTween.ScaleBounce(mySprite, mySprite.scale.x, 1f);
	}

	public virtual void EatObstacle()
	{
		AudioManager.PlaySound("damage");
		myAnimation.Play("PenguinEat");
		CancelInvoke("PlayDefault");
		Invoke("PlayDefault", 0.12f);
	}

	public virtual void EatFish()
	{
		AudioManager.PlaySound("eat");
		myAnimation.Play("PenguinEat");
		CancelInvoke("PlayDefault");
		Invoke("PlayDefault", 0.12f);
	}

	public virtual void PlayDefault()
	{
		myAnimation.PlayDefault();
	}

	public virtual void TurnSmall()
	{
		ExTween.ScaleBounce(mySprite, 1f, 0.7f);
		Invoke("ResetSmall", 0.5f);
	}

	public virtual void ResetSmall()
	{
		isTurnBig = false;
		sphereCollider.radius = 25f;
	}
}
