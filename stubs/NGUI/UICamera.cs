// Stand-in for NGUI's UICamera: the event system. Notify sends an event message to the object and to
// the generic event handler. Press/Release/Click/Type are stand-in-only: they deliver a touch or a
// typed text the way NGUI would, for the Player and the tests.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
	}

	static public GameObject	genericEventHandler;
	static public MouseOrTouch	currentTouch	= new MouseOrTouch();
	static public UICamera		current;
	static public Camera		currentCamera;
	static public GameObject	hoveredObject;
	static public GameObject	selectedObject;

	void Awake()
	{
		current = this;
		currentCamera = GetComponent<Camera>();
	}

	static public void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// NGUI hits only active objects whose collider is on; a disabled button takes no input.
	static bool IsLive(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		UIButton btn = go.GetComponent<UIButton>();
		return (col == null || col.enabled) && (btn == null || btn.isEnabled);
	}

	static public bool Press(GameObject go)
	{
		if (!IsLive(go)) return false;
		currentTouch.current = currentTouch.pressed = hoveredObject = selectedObject = go;
		Notify(go, "OnPress", true);
		return true;
	}

	static public bool Release(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		currentTouch.current = currentTouch.pressed = go;
		Notify(go, "OnPress", false);
		currentTouch.pressed = null;
		return true;
	}

	static public bool Click(GameObject go)
	{
		if (!Press(go)) return false;
		Notify(go, "OnPress", false);
		if (IsLive(go)) Notify(go, "OnClick", null);
		currentTouch.pressed = null;
		return true;
	}

	static public bool Type(GameObject go, string text)
	{
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null || !IsLive(go)) return false;
		selectedObject = go;
		input.value = text;
		input.Submit();
		return true;
	}
}
