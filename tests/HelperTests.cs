/*
 * Calls utils and hiscore members directly on a started scene, then checks their effect on
 * GUI.matrix, the sound log and the stored score tables.
 */
using UnityEngine;
using Xunit;

public class HelperTests
{
	private static float FadeScale()
	{
		// Reset first, so that m00 holds only the scale that Draw_FadeOut applies.
		GUI.matrix = Matrix4x4.identity;
		utils.Draw_FadeOut();
		return GUI.matrix.m00;
	}

	private static void Frames(float seconds)
	{
		for (int i = 0; i < seconds / EngineLoop.Step; i++)
		{
			EngineLoop.Frame();
			utils.Update_FadeOut();
		}
	}

	[Fact]
	public void FadeOutShrinksTheScreenInHalfASecondAndFadeInGrowsItBack()
	{
		Game.Start();
		utils.Init_FadeOut();
		Assert.Equal(1, FadeScale());
		utils.Show_FadeOut(true);
		Frames(0.25f);
		Assert.InRange(FadeScale(), 0.4f, 0.6f);
		Frames(0.5f);
		// Fully faded, the scale rests at 0.001, not 0.
		Assert.Equal(0.001f, FadeScale());
		utils.Show_FadeOut(false);
		Frames(0.6f);
		Assert.Equal(1, FadeScale());
	}

	[Fact]
	public void AmbientSoundLoopsOnlyWhenSoundIsOn()
	{
		Game.Start();
		Assert.Contains("sound: sound/click (loop)", Game.Log(() => utils.Ambiente("click")));
		utils.sound_an = false;
		utils.Set_Sound();
		Assert.Equal(string.Empty, Game.Log(() => utils.Ambiente("click")));
	}

	[Fact]
	public void ResetClearsOnlyTheCurrentSkillsTable()
	{
		Game.Start();
		hiscore.akt_skill = 2;
		hiscore.Make_Eintrag("Ben", 50);
		hiscore.akt_skill = 1;
		hiscore.Make_Eintrag("Ben", 50);
		// With akt_skill 1, only that table is cleared; the skill-2 entry is read back afterwards.
		hiscore.Reset();
		hiscore.Read();
		Assert.Equal("---", hiscore.Scores[0].name);
		Assert.Equal(string.Empty, hiscore.Scores[0].punkte);
		hiscore.akt_skill = 2;
		hiscore.Read();
		Assert.Equal("Ben", hiscore.Scores[0].name);
	}
}
