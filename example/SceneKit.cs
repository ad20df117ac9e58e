using System;
using System.Collections.Generic;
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

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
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
			ed.parameters[i].obj = args[i] == Self ? self : args[i];
		EventDelegate.Add(list, ed);
	}

	public static UISlider Slider(string name, Transform parent, float value)
	{
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		slider.value = value;
		return slider;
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
}
