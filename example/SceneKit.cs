using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Small builders the scenes use to lay out objects, labels, buttons and prefabs, as a scene file would hold them.
/// </summary>
public static class SceneKit
{
	/// <summary>Stands for the button's own GameObject in a button's parameter list.</summary>
	public static readonly object Self = new object();

	public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>A button whose onClick calls target.method with args (SceneKit.Self passes the button itself).</summary>
	public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, params object[] args)
	{
		GameObject go = Obj(name, parent);
		UIButton button = go.AddComponent<UIButton>();
		if (target != null) Bind(button.onClick, go, target, method, args);
		return button;
	}

	public static void Bind(List<EventDelegate> list, GameObject self, MonoBehaviour target, string method, params object[] args)
	{
		EventDelegate ed = new EventDelegate(target, method);
		for (int i = 0; i < args.Length && i < ed.parameters.Length; i++)
		{
			object arg = args[i] == Self ? self : args[i];
			if (arg is UnityEngine.Object o) ed.parameters[i].obj = o;
			else ed.parameters[i].value = arg;
		}
		EventDelegate.Add(list, ed);
	}

	public static UISlider Slider(string name, Transform parent, float value)
	{
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		slider.value = value;
		return slider;
	}

	/// <summary>Prefabs that reference no scene object are built once per engine run and reused.</summary>
	static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

	/// <summary>The prefab built under key, built by make when missing (Engine.Reset destroys prefabs, which then compare equal to null).</summary>
	public static GameObject Cached(string key, Func<GameObject> make)
	{
		GameObject go;
		if (!cache.TryGetValue(key, out go) || go == null) cache[key] = go = make();
		return go;
	}

	/// <summary>A placeholder audio clip of that name (MasterAudio plays sounds by clip name).</summary>
	public static AudioClip Clip(string name)
	{
		return new AudioClip(name);
	}

	/// <summary>A template object outside the scene, for Instantiate, pools and Resources.</summary>
	public static GameObject Prefab(string name, Transform parent = null, string tag = null)
	{
		GameObject go = Engine.NewPrefab(name, parent);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static SpawnPool Pool(string poolName, Transform parent, params GameObject[] prefabs)
	{
		SpawnPool pool = Obj(poolName, parent).AddComponent<SpawnPool>();
		pool.poolName = poolName;
		foreach (GameObject prefab in prefabs) pool.AddPrefab(prefab.transform);
		return pool;
	}

	/// <summary>
	/// A popup as the menus hold them: active but hidden at scale 0 by its UIScaleAnimation until it pops
	/// in; child 0 its message label; a close button.
	/// </summary>
	public static GameObject Popup(string name, Transform parent, string message)
	{
		GameObject popup = Obj(name, parent);
		Label("Label_Message", popup.transform, message);
		popup.AddComponent<UIScaleAnimation>();
		CloseButton("Btn_Close", popup.transform);
		return popup;
	}

	/// <summary>A popup's close button: PopupWindowHandler.clickHandler then closeWindow (closes its parent).</summary>
	public static UIButton CloseButton(string name, Transform popup)
	{
		UIButton button = Button(name, popup, null, null);
		ClosesPopup(button);
		return button;
	}

	/// <summary>After the button's own action, closes the popup it sits in (PopupWindowHandler.closeWindow).</summary>
	public static UIButton ClosesPopup(UIButton button)
	{
		PopupWindowHandler handler = button.gameObject.AddComponent<PopupWindowHandler>();
		Bind(button.onClick, button.gameObject, handler, "clickHandler");
		Bind(button.onClick, button.gameObject, handler, "closeWindow");
		return button;
	}
}
