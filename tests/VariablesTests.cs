/*
 * Checks how Variables.SetStatistical files stars, score, words and max level under game, stage
 * and global keys, the fourth argument choosing which.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class VariablesTests
{
	[Fact]
	public void SetStatisticalKeepsStarsScoreWordsAndLevel()
	{
		PlayerPrefs.Use(null);
		Variables.SetStatistical("00", "01", 2, 1);
		Variables.SetStatistical("00", "01", 1, 1);
		Assert.Equal(1, Variables.GetInteger("TARITA-GAME-00-01-STARS"));
		// Stage and global stars reach 3, or 2 + 1, while the game keeps its latest 1.
		Assert.Equal(3, Variables.GetInteger("TARITA-STAGE-00-STARS"));
		Assert.Equal(3, Variables.GetInteger("TARITA-GLOBAL-STARS"));

		Variables.SetStatistical("00", "01", 900, 2);
		Variables.SetStatistical("00", "02", 400, 2);
		Assert.Equal(900, Variables.GetInteger("TARITA-GAME-00-01-SCORE"));
		// Global score sums two games: 900 + 400.
		Assert.Equal(1300, Variables.GetInteger("TARITA-GLOBAL-SCORE"));

		Variables.SetStatistical("00", "01", 1, 3);
		Variables.SetStatistical("01", "01", 1, 3);
		Assert.Equal(1, Variables.GetInteger("TARITA-STAGE-00-WORDS"));
		Assert.Equal(2, Variables.GetInteger("TARITA-GLOBAL-WORDS"));

		Variables.SetStatistical("00", "02", 2, 4);
		Variables.SetStatistical("00", "01", 1, 4);
		// A later 1 leaves max level at 2.
		Assert.Equal(2, Variables.GetInteger("TARITA-STAGE-00-MAX-LEVEL"));
		Assert.Equal(string.Empty, Variables.GetString("TARITA-EMAIL"));
	}
}
