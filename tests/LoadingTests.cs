/*
 * Checks that LevelLoad's percentage never falls or passes 99 and waits for a tap on StartButton,
 * and that AsyncLevelLoad opens sovhoz by itself between 9.9 and 10.1 seconds.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : Play
{
	[Fact]
	public void ProgressRisesUpTo99AndATapOpensTheLevel()
	{
		Host.Start("LevelLoad");
		int last = 0;
		for (int i = 0; i < 90; i++)
		{
			Host.Frames(0.1f);
			string text = Find<TextMesh>("Progress").text;
			// Empty text counts as 0; otherwise " %" is stripped, so "42 %" parses to 42.
			int percent = text == "" ? 0 : int.Parse(text.Replace(" %", ""));
			Assert.InRange(percent, last, 99);
			last = percent;
		}
		Assert.True(last >= 90);
		Assert.Equal("LevelLoad", Host.scene);
		Click("StartButton");
		Assert.Equal("sovhoz", Host.scene);
	}

	[Fact]
	public void WithoutATapTheLevelOpensTenSecondsAfterTheButtonShows()
	{
		Host.Start("AsyncLevelLoad");
		Host.Frames(9.9f);
		Assert.Equal("AsyncLevelLoad", Host.scene);
		Host.Frames(0.2f);
		Assert.Equal("sovhoz", Host.scene);
	}
}
