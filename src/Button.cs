using UnityEngine;

[System.Serializable]
public class Button : MonoBehaviour
{
	public delegate void ClickEvent(Button btn);
	
	private event ClickEvent clickEvents;
	
	public virtual void AddClickEvent(ClickEvent handler)
	{
		clickEvents += handler;
	}
	
	// A click on the button hands it to each handler, which can tell buttons apart by name.
	public virtual void OnMouseUpAsButton()
	{
		if(clickEvents != null) clickEvents(this);
	}
}
