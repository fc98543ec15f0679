using UnityEngine;
using System;

/// <summary>
/// Raises Pinched when two touches move apart or together; the argument is the change in the
/// distance between them since the last frame, in pixels (positive when they move apart).
/// </summary>
public class Touch_gestures : MonoBehaviour
{
	static Touch_gestures m_component = null;
	public static Touch_gestures comp { get { return m_component; } }

	public event Action<object> Pinched;

	float lastDistance = -1f;

	void Awake()
	{
		m_component = this;
	}

	void Update()
	{
		if (Input.touchCount < 2)
		{
			lastDistance = -1f;
			return;
		}
		Vector2 a = Input.GetTouch(0).position;
		Vector2 b = Input.GetTouch(1).position;
		float distance = (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		if (lastDistance >= 0f && distance != lastDistance && Pinched != null)
			Pinched(distance - lastDistance);
		lastDistance = distance;
	}
}
