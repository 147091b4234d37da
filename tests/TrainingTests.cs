/*
 * Tests the training modes: each test sets a limit or table with the arrow images, checks that it
 * survives Back and a restart with keepSettings, then plays tasks and checks each one. Open and
 * PlayTen share the steps that all tests repeat.
 */
using System;
using UnityEngine;
using Xunit;

public class TrainingTests
{
	private static void Open(string mode, bool start = true)
	{
		if (start)
		{
			Game.Start();
		}
		Game.Tap("Training");
		Game.Tap(mode);
	}

	/// <summary>
	/// The first three labels are the limit's digits, so 0, 1, 0 gives "010", a limit of 10.
	/// </summary>
	private static string Limit() => string.Concat(Game.Labels()[..3]);

	/// <summary>Ten tasks, each checked, answered right then wrong in turn; then the summary.</summary>
	private static void PlayTen(Action<string[]> check)
	{
		Game.Tap("Start");
		for (int task = 1; task <= 10; task++)
		{
			Assert.Equal(4, Game.Fields().Length);
			check(Game.Task().Split(' '));
			// Odd tasks are right and even ones wrong, so ten tasks give the five and five checked
			// below.
			Game.Answer(right: task % 2 == 1);
		}
		Game.Do("show");
		Assert.Contains("Correct: 5\nWrong : 5", Game.Labels());
	}

	[Fact]
	public void AdditionLimitIsSetKeptAndNoSumPassesIt()
	{
		Open("Addition +");
		Assert.Equal("010", Limit());
		// Index 0 is hundreds, 1 tens, 2 units: 010 goes to 020, then 120, and down on units
		// borrows to 119.
		Game.TapImage("gui_1/arrow_up", 1);
		Game.TapImage("gui_1/arrow_up", 0);
		Game.TapImage("gui_1/arrow_down", 2);
		Assert.Equal("119", Limit());
		Game.Tap("Back");
		Game.Tap("Addition +");
		Assert.Equal("119", Limit());
		Game.Start(keepSettings: true);
		Open("Addition +", start: false);
		Assert.Equal("119", Limit());
		Assert.DoesNotContain("gui_1/zeitbalken", Game.Textures());
		PlayTen(t => Assert.True(int.Parse(t[0]) + int.Parse(t[2]) <= 119));
	}

	[Fact]
	public void LimitsAreClampedAndSavedForEachModeApart()
	{
		Open("Addition +");
		Game.TapImage("gui_1/arrow_up", 0);
		Game.TapImage("gui_1/arrow_up", 0);
		// From 010 two ups on hundreds would give 210, but the value stops at 200.
		Assert.Equal("200", Limit());
		Game.Tap("Back");
		Game.Tap("Completion");
		Assert.Equal("006", Limit());
		Game.TapImage("gui_1/arrow_up", 0);
		Assert.Equal("100", Limit());
		Game.TapImage("gui_1/arrow_down", 0);
		Game.TapImage("gui_1/arrow_down", 2);
		// Completion stays in 6 to 100: down on hundreds from 100 ends at 006, and down on units
		// leaves it there.
		Assert.Equal("006", Limit());
		Game.Tap("Back");
		Game.Tap("Subtraction -");
		Assert.Equal("010", Limit());
		Game.Tap("Back");
		Game.Tap("Addition +");
		Assert.Equal("200", Limit());
	}

	[Fact]
	public void SubtractionResultsAreNeverNegative()
	{
		Open("Subtraction -");
		Game.TapImage("gui_1/arrow_up", 0);
		PlayTen(t => Assert.True(int.Parse(t[0]) >= int.Parse(t[2])));
	}

	[Fact]
	public void CompletionSplitsTheLimit()
	{
		Open("Completion");
		Game.TapImage("gui_1/arrow_up", 1);
		// Up on tens makes 016, and every task starts with that 16 and shows "?" at word 4.
		PlayTen(t =>
		{
			Assert.Equal("16", t[0]);
			Assert.Equal("?", t[4]);
		});
	}

	[Fact]
	public void MultiplicationModesCycleWithWrapAreKeptAndSetTheTable()
	{
		Open("Multiplication *");
		Assert.Equal("1x1 .. 10x10", Game.Labels()[0]);
		Game.TapImage("gui_1/arrow_down");
		Assert.Equal("1x20", Game.Labels()[0]);
		Game.TapImage("gui_1/arrow_up");
		Game.TapImage("gui_1/arrow_up");
		Assert.Equal("1x11 .. 10x20", Game.Labels()[0]);
		// Six more ups from "1x11 .. 10x20" reach "1x7", which fixes the second factor of each
		// task at 7.
		for (int i = 0; i < 6; i++)
		{
			Game.TapImage("gui_1/arrow_up");
		}
		Game.Start(keepSettings: true);
		Open("Multiplication *", start: false);
		Assert.Equal("1x7", Game.Labels()[0]);
		PlayTen(t =>
		{
			Assert.InRange(int.Parse(t[0]), 1, 10);
			Assert.Equal("x", t[1]);
			Assert.Equal("7", t[2]);
		});
	}

	[Fact]
	public void DivisionsAreExactWithAQuotientFromOneToTen()
	{
		Open("Division :");
		PlayTen(t =>
		{
			Assert.Equal(0, int.Parse(t[0]) % int.Parse(t[2]));
			Assert.InRange(int.Parse(t[0]) / int.Parse(t[2]), 1, 10);
		});
		Game.Tap("OK");
		Assert.Contains("Division :", Game.Labels());
	}

	/// <summary>
	/// Cancel ends the run early. No answers and 1 of 3 right get the lower ratings with "falsch",
	/// 1 of 2 and 2 of 2 the higher ones with "richtig".
	/// </summary>
	[Theory]
	[InlineData(0, 0, "That was nothing. Try again!", "falsch")]
	[InlineData(1, 2, "Keep practising, you can do it!", "falsch")]
	[InlineData(1, 1, "Well done!", "richtig")]
	[InlineData(2, 0, "Great, all correct!", "richtig")]
	public void TheSummaryRatesByPercentWithTheAvatarsPicture(int right, int wrong, string rating, string picture)
	{
		Open("Division :");
		mathe_trainer.avatar_nr = 3;
		Game.Tap("Start");
		for (int i = 0; i < right + wrong; i++)
		{
			Game.Answer(right: i < right);
		}
		Game.Tap("Cancel");
		Assert.Contains($"Correct: {right}\nWrong : {wrong}", Game.Labels());
		Assert.Contains(rating, Game.Labels());
		Assert.Contains($"avatar/kiki/{picture}", Game.Textures());
	}
}
