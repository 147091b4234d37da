/*
 * Plays single games through taps and waits, with Game reading the task label and the answer
 * fields from the last frame. Some tests set mathe_game, mathe_trainer and hiscore statics
 * directly in place of menu taps. Scores go into hiscore's per-skill tables, which are read back
 * through the High scores screen or hiscore.Read.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class SingleGameTests
{
	private static void StartGame(string skill)
	{
		Game.Start();
		Game.Tap("Single game");
		Game.Tap(skill);
	}

	[Fact]
	public void EasyGameShowsATaskWithFourFieldsRightWrongTimeoutAndCancel()
	{
		StartGame("Easy");
		Assert.Equal(4, Game.Fields().Length);
		float bar = Game.RectOf("gui_1/zeitbalken").width;
		Game.Do("wait 5");
		Assert.True(Game.RectOf("gui_1/zeitbalken").width < bar);
		Game.Answer(right: true, next: false);
		Assert.Contains("Correct", Game.Labels());
		Game.Do("wait 1.1");
		Game.Answer(right: false, next: false);
		Assert.Contains("Wrong", Game.Labels());
		Game.Do("wait 1.1");
		// With no tap for 20.1 s, the task is shown as wrong.
		Game.Do("wait 20.1");
		Assert.Contains("Wrong", Game.Labels());
		Game.Do("wait 1", "show");
		Game.Tap("Cancel");
		Assert.Contains("Single game", Game.Labels());
	}

	private static void AssertDistinctNonNegativeFieldsWithTheSolution(int fields)
	{
		string[] answers = Game.Fields().Select(f => f.text).ToArray();
		Assert.Equal(fields, answers.Distinct().Count());
		Assert.All(answers, a => Assert.True(int.Parse(a) >= 0));
		Assert.Contains(Game.Solution(Game.Task()).ToString(), answers);
	}

	[Theory]
	[InlineData("Easy", 4)]
	[InlineData("Medium", 6)]
	[InlineData("Hard", 9)]
	public void EveryTaskHasTheSolutionInDistinctNonNegativeFields(string skill, int fields)
	{
		StartGame(skill);
		for (int task = 1; task <= 10; task++)
		{
			AssertDistinctNonNegativeFieldsWithTheSolution(fields);
			// Even tasks are answered right and odd ones wrong, so both paths lead on to the next
			// task.
			Game.Answer(right: task % 2 == 0);
		}
	}

	[Theory]
	[InlineData(1, 4)]
	[InlineData(2, 6)]
	[InlineData(3, 9)]
	public void AtEachSkillDivisionsAreExactAndCompletionsSplitTheTopOfTheRange(int skill, int fields)
	{
		Game.Start();
		mathe_game.training = false;
		mathe_game.curLimit = 6;
		foreach (int mode in new[] { 4, 5 })
		{
			mathe_game.math_mode = mode;
			// Init runs on a background thread that is joined for at most 5 s, so an Init that
			// never returns fails the test and can't keep the process alive.
			Thread first = new Thread(() => mathe_game.Init(skill)) { IsBackground = true };
			first.Start();
			Assert.True(first.Join(5000), "the first task's fields never filled");
			mathe_trainer.modus = 22;
			for (int task = 1; task <= 10; task++)
			{
				Game.Do("show");
				AssertDistinctNonNegativeFieldsWithTheSolution(fields);
				if (mode == 4)
				{
					string[] t = Game.Task().Split(' ');
					// Mode 4's task must divide exactly: the first number is a multiple of the
					// second.
					Assert.Equal(0, int.Parse(t[0]) % int.Parse(t[2]));
				}
				Game.Answer(right: true);
			}
		}
	}

	/// <summary>Plays ten tasks: the first right after waitFirst seconds, the rest wrong.</summary>
	private static void PlayRound(string skill, int waitFirst)
	{
		Game.Tap("Single game");
		Game.Tap(skill);
		Game.Do($"wait {waitFirst}");
		Game.Answer(right: true);
		for (int task = 2; task <= 10; task++)
		{
			Game.Answer(right: false);
		}
	}

	private static int Score() => int.Parse(Game.Labels().Single(l => l.StartsWith("Score: ")).Substring(7));

	[Fact]
	public void AfterTenTasksTheScoreIsEnteredAtItsRankInTheSkillsTable()
	{
		Game.Start();
		PlayRound("Hard", 5);
		// Hard gives 10 s a task: 1000 x the 5 s left / 10, less the tap's frame.
		int first = Score();
		Assert.InRange(first, 495, 499);
		Game.Do("type Anna", "show");
		Game.Tap("OK");
		PlayRound("Hard", 1);
		int second = Score();
		// With 1 s used of 10, 1000 x 9 / 10 = 900, less the tap's frame.
		Assert.InRange(second, 895, 899);
		// The field still holds the name typed in the first round.
		Assert.Equal("Anna", EngineLoop.Drawn.Single(d => d.kind == "field").text);
		Game.Tap("OK");
		Game.Tap("High scores");
		string[] labels = Game.Labels();
		string today = DateTime.Now.ToString("dd.MM.yy");
		// Each row draws rank, name, score and date; the empty third place shows --- and no score.
		Assert.Equal(new[] { "1", "Anna", $"{second}", today, "2", "Anna", $"{first}", today, "3", "---", "" }, labels[..11]);
		Assert.Contains("Hard", labels);
	}

	[Fact]
	public void HighScoresCycleSkillsAndPagesWithWrapAndGoBack()
	{
		Game.Start();
		hiscore.akt_skill = 1;
		hiscore.hs_akt_seite = 1;
		Game.Tap("High scores");
		string[] skills = new string[4];
		for (int i = 0; i < 4; i++)
		{
			// A tap at (420, 35), top-left origin, steps the skill forward; Medium, Hard, Easy,
			// Medium shows that it wraps.
			Game.Do($"tap 420 35", "show");
			skills[i] = Game.Labels().First(t => t == "Easy" || t == "Medium" || t == "Hard");
		}
		Assert.Equal(new[] { "Medium", "Hard", "Easy", "Medium" }, skills);
		// Two steps back from Medium pass Easy and wrap round to Hard.
		Game.Do("tap 60 35", "tap 60 35", "show");
		Assert.Contains("Hard", Game.Labels());
		Game.Do("tap 70 640", "show");
		// The tap at (70, 640) from page 1 wraps to the last page: rank 97 comes first and, at
		// four labels a row, rank 100 is at index 12.
		Assert.Equal("97", Game.Labels()[0]);
		Assert.Equal("100", Game.Labels()[12]);
		Game.Do("tap 410 640", "show");
		Assert.Equal("1", Game.Labels()[0]);
		Assert.Equal("---", Game.Labels()[1]);
		Game.Tap("Back");
		Assert.Contains("Single game", Game.Labels());
	}

	[Fact]
	public void AnEntryGoesAboveEqualAndLowerPointsAndBelowTheLastPlaceItIsDropped()
	{
		Game.Start();
		hiscore.akt_skill = 2;
		hiscore.Make_Eintrag("A", 100);
		hiscore.Make_Eintrag("B", 300);
		hiscore.Make_Eintrag("C", 100);
		hiscore.Read();
		// C goes above A although both have 100: an entry goes above equal points.
		Assert.Equal(new[] { "B", "C", "A", "---" }, hiscore.Scores.Take(4).Select(s => s.name));
		for (int i = 0; i < 97; i++)
		{
			hiscore.Make_Eintrag("D", 50);
		}
		hiscore.Make_Eintrag("E", 10);
		hiscore.Read();
		// The 97 Ds fill places 4 to 100; E's 10 points fall below the last place, so E is
		// dropped.
		Assert.Equal("D", hiscore.Scores[99].name);
		Assert.DoesNotContain(hiscore.Scores, s => s.name == "E");
	}
}
