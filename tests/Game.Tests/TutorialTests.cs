using UnityEngine;
using Xunit;

public class TutorialTests
{
	// Job 18: in the puzzle, the pause-button lesson shows when its time comes, a tap dismisses it
	// and it does not come back.
	[Fact]
	public void LessonShowsOnceAndIsDismissedByATap()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Player.RunSeconds(46f);
		Assert.Contains("tutorialText \"Tap the pause button", Run.Screen());
		Assert.True(Tutorials.comp.doingTutorial);
		Run.Tap("tutorialOK");
		Assert.DoesNotContain("tutorialText", Run.Screen());
		Assert.Equal(1, Tutorials.lessonStatus[(int)Tutorials.tutorialid.PAUSE_BUTTON]);
		Player.RunSeconds(50f);
		Assert.DoesNotContain("Tap the pause button", Run.Screen());
		Run.NoErrors();
	}

	// The flying coins land on the coins counter and disappear.
	[Fact]
	public void CoinsFlyToTheCounterAndVanish()
	{
		Run.Start();
		Tutorials.comp.GenerateACoin(0f, 0f, 0);
		Player.Frame();
		Assert.Contains("flyingcoin", Run.Screen());
		Player.RunSeconds(1f);
		Assert.DoesNotContain("flyingcoin", Run.Screen());
	}

	// Two touches moving apart raise Pinched with the growth of their distance; one touch raises nothing.
	[Fact]
	public void TwoTouchesPinch()
	{
		Run.Start();
		float pinched = 0f;
		Touch_gestures.comp.Pinched += delegate(object d) { pinched += (float)d; };
		Player.SetTouches(new Vector2(100f, 100f));
		Player.Frame();
		Player.SetTouches(new Vector2(100f, 100f), new Vector2(100f, 200f));
		Player.Frame();
		Player.SetTouches(new Vector2(100f, 100f), new Vector2(100f, 250f));
		Player.Frame();
		Assert.Equal(50f, pinched);
	}
}
