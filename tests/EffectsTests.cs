/*
 * Drives the program's own scene through Game, stepping EngineLoop frames or playing commands. It
 * then checks what the last frame drew, or which PNG files landed in the fresh working folder that
 * each Game.Start makes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	private static Rect Banner(out string picture)
	{
		Drawing banner = EngineLoop.Drawn.Single(d => d.text.StartsWith("werbung/werbung_"));
		picture = banner.text;
		return banner.rect;
	}

	[Fact]
	public void TheBannerSitsAtTheBottomAndChangesToADifferentPictureEveryTenSeconds()
	{
		Game.Start();
		Rect r = Banner(out string last);
		// A 100-pixel strip from y 700 down to the 800-pixel bottom, centred: x on each side plus
		// the width makes the 480-pixel screen.
		Assert.Equal(new[] { 700f, 100f, 480f }, new[] { r.y, r.height, r.x * 2 + r.width });
		// The width-to-height ratio of 1000:235 is about 4.255, so the width is about 425.5 and x
		// about 27.2.
		Assert.Equal(1000f / 235f, r.width / r.height, 3);
		int changes = 0;
		// 100 s of game time at 0.02 s a frame is 5000 frames.
		for (int i = 0; i < 100 / EngineLoop.Step; i++)
		{
			EngineLoop.Frame();
			Banner(out string picture);
			changes += picture == last ? 0 : 1;
			last = picture;
		}
		// One change every 10 s: a change to the same picture would not be seen.
		Assert.InRange(changes, 10, 11);
	}

	private static void AssertPng(string file)
	{
		byte[] png = File.ReadAllBytes(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
		// Bytes 16 to 24 are the IHDR width and height, written big-endian: 1*256+224 = 480 and
		// 3*256+32 = 800, the Screen size.
		Assert.Equal(new byte[] { 0, 0, 1, 224, 0, 0, 3, 32 }, png[16..24]);
	}

	[Fact]
	public void KeySSavesNumberedScreenshotsAndNeverOverwritesOne()
	{
		Game.Start();
		Game.Do("key s", "key s");
		// The restart keeps the working folder and the settings, so the numbering goes on at 0003
		// instead of starting over.
		Game.Start(keepSettings: true);
		Game.Do("key s");
		Assert.Equal(new[] { "screen0001.png", "screen0002.png", "screen0003.png" },
			Directory.GetFiles("save").Select(Path.GetFileName).OrderBy(f => f));
		AssertPng("save/screen0003.png");
	}

	[Fact]
	public void VideoRecordingSavesAboutFifteenFramesASecond()
	{
		Game.Start();
		// A separate recorder, called by hand once after each of 50 frames, which is one second of
		// game time.
		Screenshot recorder = new Screenshot();
		for (int i = 0; i < 50; i++)
		{
			EngineLoop.Frame();
			recorder.video_recording();
		}
		Assert.InRange(Directory.GetFiles("video").Length, 12, 16);
		AssertPng("video/video0002.png");
	}

	[Fact]
	public void CloudsDriftOnTheMenuAndKeyJShowsTheJigglePicture()
	{
		Game.Start();
		Rect[] before = EngineLoop.Drawn.Where(d => d.text == "fx/wolke").Select(d => d.rect).ToArray();
		Game.Do("wait 1", "key j");
		Rect[] after = EngineLoop.Drawn.Where(d => d.text == "fx/wolke").Select(d => d.rect).ToArray();
		Assert.Equal(6, after.Length);
		Assert.All(before.Zip(after), p => Assert.NotEqual(p.First.x, p.Second.x));
		Assert.Contains("fx/falsch", Game.Textures());
		Effects.Init_Particle("hballon", 2);
		Game.Do("show");
		Assert.Equal(4, Game.Textures().Count(t => t == "fx/hballon"));
	}

	[Fact]
	public void ParticlesTurnRoundOnceFullyPastAnEdge()
	{
		Game.Start();
		Effects.c_particle p = Effects.t_particle[1];
		p.rect.x = Screen.width - 0.1f;
		p.VelocityX = 30;
		EngineLoop.Frame();
		Assert.True(p.VelocityX < 0 && p.rect.x < Screen.width);
		p.rect.x = -p.rect.width + 0.1f;
		EngineLoop.Frame();
		Assert.True(p.VelocityX > 0 && p.rect.x > -p.rect.width);
	}

	[Theory]
	[InlineData(1, "0,0,480,0")]
	[InlineData(2, "0,0,0,800")]
	[InlineData(3, "480,0,0,800")]
	[InlineData(4, "0,800,480,0")]
	public void TheCurtainGrowsFromAnEdgeToTheFullScreenAndBack(int edge, string strip)
	{
		Game.Start();
		Game.Do("wait 20");
		Effects.Init_Vorhang(edge, false);
		// Each edge starts as a strip of zero thickness on that side: top, left, right or bottom.
		Assert.Equal(strip, Effects.rectVorhang.ToString());
		int frames = 0;
		// The 500-frame cap makes a curtain that never finishes fail the test instead of hanging
		// it.
		for (; frames < 500 && !Effects.vorhang_fertig; frames++)
		{
			EngineLoop.Frame();
		}
		// Late in play as early: the curtain moves over many frames.
		Assert.InRange(frames, 10, 100);
		Assert.Equal("0,0,480,800", Effects.rectVorhang.ToString());
		Assert.Contains("fx/vorhang_1", Game.Textures());
		Effects.Exit_Vorhang();
		for (int i = 0; i < 500 && !Effects.vorhang_fertig; i++)
		{
			EngineLoop.Frame();
		}
		Assert.Equal(strip, Effects.rectVorhang.ToString());
	}
}
