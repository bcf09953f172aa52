// Stand-in for NGUI, the game's UI library: widgets, buttons, panels, scroll views, tweens and the
// event listener hold their values; nothing is drawn. A tap is the host invoking
// UIEventListener.onClick (or sending OnClick), as NGUI does when the player touches a widget.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIInput : MonoBehaviour
{
	public int characterLimit;
	public string defaultText;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

public class UIButtonScale : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
	public float value = 1f;
	/// <summary>What the prefab wires to a drag of it (NGUI's onChange): the host calls it after it sets the value.</summary>
	public System.Action onChange;
}

public class UISlider : UIProgressBar { }

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public OnDragNotification onDragStarted;
	public OnDragNotification onStoppedMoving;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
}

public class TweenPosition : UITweener { }

public class TweenAlpha : UITweener { }

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static void Destroy(Object obj) { Object.Destroy(obj); }
}
