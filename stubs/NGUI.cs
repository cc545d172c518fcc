// Stand-in for NGUI: widgets keep their values, buttons run their delegates on the OnClick message, tweens only keep the direction they were played in; nothing is drawn.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color;
	public int width, height;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	void OnClick ()
	{
		foreach (EventDelegate d in onClick.ToArray ()) {
			d.Execute ();
		}
	}
}

public class EventDelegate
{
	MonoBehaviour target;
	string methodName;

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute ()
	{
		target.Call (methodName);
	}
}

// Reverse, closed, until played.
public class UITweener : MonoBehaviour
{
	public Direction direction = Direction.Reverse;

	public void PlayForward ()
	{
		direction = Direction.Forward;
	}

	public void PlayReverse ()
	{
		direction = Direction.Reverse;
	}
}

public class TweenPosition : UITweener
{
}

public class TweenScale : UITweener
{
}

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;

	void Awake ()
	{
		currentCamera = GetComponent<Camera> ();
	}
}
