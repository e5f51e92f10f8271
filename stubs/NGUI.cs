// Plain stand-in for the NGUI widgets the game uses: labels, sprites, buttons and the event
// listener. A click is NGUI's OnClick message sent to the widget's object (every behaviour on it gets
// it; the listener then calls onClick); a submit sets the input's child label text, then sends
// OnSubmit (see EngineHost).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);

	public VoidDelegate onClick;
	public VoidDelegate onSubmit;

	void OnClick () { if (onClick != null) onClick (gameObject); }
	void OnSubmit () { if (onSubmit != null) onSubmit (gameObject); }

	public static UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener> ();
		if (listener == null)
			listener = go.AddComponent<UIEventListener> ();
		return listener;
	}
}
