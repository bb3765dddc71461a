// Stand-in for NGUI: NGUITools, the child-adding and random helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		return Place(new GameObject(), parent);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return Place((GameObject)Object.Instantiate(prefab), parent);
	}

	static GameObject Place(GameObject go, GameObject parent)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
