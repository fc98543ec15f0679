// Stand-in for the studio's Google Play Games wrapper (SocialGamingManager): signs in and keeps reported achievement percentages.
using System.Collections.Generic;
using UnityEngine;

public class SocialGamingManager : MonoBehaviour
{
	public static SocialGamingManager system { get; private set; }

	Dictionary<string, float> achievements = new Dictionary<string, float>();
	bool initialised;

	void Awake()
	{
		system = this;
	}

	public void Init()
	{
		initialised = true;
	}

	public bool IsAvailable()
	{
		return initialised;
	}

	public void ReportAchievement(string achievementId, float percent)
	{
		float old;
		if (!achievements.TryGetValue(achievementId, out old) || percent > old)
			achievements[achievementId] = percent;
	}

	public void ShowAchievements()
	{
		Player.Log.WriteLine("Achievements: " + string.Join(" ", achievements));
	}
}
