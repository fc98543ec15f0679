// Stand-in for the in-house ObjectListAsset: a list of Unity objects found by name (the game keeps its audio clips in it).
using UnityEngine;

public class ObjectListAsset
{
	public Object[] objects = new Object[0];

	public T GetObject<T>(string name) where T : Object
	{
		foreach (Object o in objects)
		{
			T t = o as T;
			if (t != null && t.name == name)
				return t;
		}
		return null;
	}
}
