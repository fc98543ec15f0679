// Stand-in for the Nui UI library's shared types: the Nui enums and touch offset, TouchBox and CustomTouch.
using UnityEngine;

public static class Nui
{
	public enum Alignment { Centered, FlushLeft }
	public enum HorizontalAnchor { Centre, Left, Right }
	public enum Orientation { Horizontal }

	// A margin added around a control's touch rectangle: positive enlarges it, negative shrinks it.
	public struct TouchOffset
	{
		public float margin;

		public TouchOffset(float all)
		{
			margin = all;
		}
	}
}

// The full width and height of the UI in its own units, set by the game from its camera; maps a
// touch from -1..1 across the screen to UI units.
public static class TouchBox
{
	public static Vector2 orthoSize;

	public static Vector2 ToUnits(Vector2 screen)
	{
		return Vector2.Scale(screen, orthoSize * 0.5f);
	}

	public static Vector2 ToScreen(Vector2 units)
	{
		return new Vector2(orthoSize.x == 0f ? 0f : units.x * 2f / orthoSize.x, orthoSize.y == 0f ? 0f : units.y * 2f / orthoSize.y);
	}
}

// A touch handed to Nui's touch events: position runs from -1 to 1 across the screen, centre 0.
public class CustomTouch
{
	public Vector2 position;
}
