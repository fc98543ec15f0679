// Host API for the Nui stand-in: taps, touches and drags on what is on screen, and a listing of it.
using System.Collections.Generic;
using UnityEngine;

public static class NuiScreen
{
	// Every node shown within the screen, of every live root, in tree order.
	public static List<NuiElement> Nodes()
	{
		List<NuiElement> list = new List<NuiElement>();
		NuiRoot.all.RemoveAll(r => r.holder == null);
		foreach (NuiRoot r in NuiRoot.all)
		{
			if (!r.hidden)
				r.Collect(list);
		}
		return list;
	}

	// One line a node: name, then "text" for texts, [index] for multi pictures.
	public static List<string> Lines()
	{
		return Nodes().ConvertAll(e => e.Line());
	}

	// Presses the n-th reachable touchable node called name, runs a frame, releases it over itself.
	public static bool Tap(string name, int n = 0)
	{
		foreach (NuiElement e in Nodes())
		{
			if (e.name == name && e.reachable && n-- == 0)
			{
				CustomTouch touch = new CustomTouch();
				touch.position = TouchBox.ToScreen(e.position);
				e.TouchBegan(touch);
				Player.Frame();
				e.TouchEnded(touch, e.reachable);
				return true;
			}
		}
		return false;
	}

	// x, y from -1 to 1 across the screen (centre 0, y up); the topmost touch area or slider there gets it.
	public static bool Touch(float x, float y)
	{
		return Drag(x, y, x, y, 0);
	}

	public static bool Drag(float x1, float y1, float x2, float y2)
	{
		return Drag(x1, y1, x2, y2, 4);
	}

	static bool Drag(float x1, float y1, float x2, float y2, int steps)
	{
		Vector2 from = new Vector2(x1, y1);
		Vector2 to = new Vector2(x2, y2);
		NuiElement target = null;
		foreach (NuiElement e in Nodes())
		{
			if (e.reachable && e.Hit(TouchBox.ToUnits(from)))
				target = e;
		}
		if (target == null)
			return false;
		CustomTouch touch = new CustomTouch();
		touch.position = from;
		target.TouchBegan(touch);
		for (int i = 1; i <= steps; i++)
		{
			Player.Frame();
			touch.position = Vector2.Lerp(from, to, (float)i / steps);
			target.TouchMoved(touch);
		}
		Player.Frame();
		touch.position = to;
		target.TouchEnded(touch, target.reachable && target.Hit(TouchBox.ToUnits(to)));
		return true;
	}
}
