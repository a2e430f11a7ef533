/*
 * Drives a Game frame by frame through boot, title, opening and costume choice with Run, Until and
 * Press, then checks mein.dankai stage numbers, kamera.patan, which names are shown and which
 * sounds are heard. Each test builds its own Game and waits on dankai values before pressing keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 3: boot, title, new game and opening, costume choice.</summary>
public class TitleTests
{
	[Fact]
	public void Logo_gives_way_to_the_title_after_80_frames_or_on_z()
	{
		Game g = new Game();
		g.Run(1);
		Assert.Equal(1, g.mein.dankai);
		Assert.True(g.Shown("rogo") && g.Shown("title"));
		// 81 frames in total still leave dankai at 1, and the next frame brings 10.
		g.Run(80);
		Assert.Equal(1, g.mein.dankai);
		g.Run(1);
		Assert.Equal(10, g.mein.dankai);
		Assert.True(g.Shown("start") && g.Shown("title") && !g.Shown("rogo"));
		Assert.Equal(5, g.kamera.patan);

		// A fresh game shows that z after only 3 frames reaches 10 without the wait.
		Game early = new Game();
		early.Run(3);
		early.Press("z");
		Assert.Equal(10, early.mein.dankai);
	}

	[Fact]
	public void New_game_plays_the_opening_and_hands_over_to_play()
	{
		Game g = new Game();
		g.Until(() => g.mein.dankai == 10);
		g.Press("z");
		Assert.Equal(10, g.mein.dankai);
		// The z pressed on arrival at 10 leaves dankai unchanged; after 5 more frames a press
		// moves to 11.
		g.Run(5);
		g.Press("z");
		Assert.Equal(11, g.mein.dankai);
		Assert.Contains("botana", g.heard);
		g.Until(() => g.mein.dankai == 20);
		Assert.Equal(0, g.zakuro.isyou);
		Assert.NotNull(GameObject.Find("setuko(Clone)"));
		Assert.Equal(4, g.Live<tekiAsc>().Count);
		g.Run(2);
		Assert.All(g.Live<tekiAsc>(), t => Assert.Equal(4, t.patan));
		Assert.True(g.Shown("jouge") && g.Shown("skip"));

		// Records each distinct patan in order, so the later assert pins the exact camera
		// sequence, and the Count guard fails the test instead of looping on.
		var path = new System.Collections.Generic.List<int> { g.kamera.patan };
		while (g.mein.dankai != 90)
		{
			g.Run(1);
			if (g.kamera.patan != path.Last()) path.Add(g.kamera.patan);
			// bgm1 may be heard only while patan is 850 and tit_b is shown.
			if (Player.played.Contains("bgm1")) Assert.True(g.kamera.patan == 850 && g.Shown("tit_b"));
			Assert.True(path.Count < 20);
		}
		Assert.Equal(new[] { 840, 845, 846, 850, 860, 9, 10 }, path);
		Assert.Equal(1, g.heard.Count(c => c == "bgm1"));
		Assert.True(g.zakuro.sousa && g.zakuro.kougeki);
		Assert.True(g.Shown("kiri") && g.Shown("suu1") && g.Shown("lifewaku") && g.Shown("life") && g.Shown("sousa"));
		Assert.Equal("0", g.Digit("suu1"));
		g.Run(2);
		Assert.All(g.Live<tekiAsc>(), t => Assert.NotEqual(4, t.patan));
	}

	[Fact]
	public void Z_skips_the_opening_and_starts_the_music_once()
	{
		Game g = new Game();
		g.Until(() => g.mein.dankai == 10);
		g.Run(6);
		g.Press("z");
		g.Until(() => g.mein.dankai == 21);
		g.Run(5);
		// A second z at dankai 21 jumps to 30, and bgm1 is still heard once by 90.
		g.Press("z");
		Assert.Equal(30, g.mein.dankai);
		Assert.InRange(g.kamera.patan, 9, 10);
		Assert.False(g.Shown("jouge") || g.Shown("skip") || g.Shown("tit_b"));
		g.Until(() => g.mein.dankai == 90);
		Assert.Equal(1, g.heard.Count(c => c == "bgm1"));
	}

	[Fact]
	public void Held_v_opens_every_costume_and_the_choice_reaches_zakuro()
	{
		Game g = new Game();
		g.Until(() => g.mein.dankai == 10);
		g.Run(6);
		// Holding v with z sets kakusi to 2, which lets the right presses reach huku_b and huku_c.
		g.Press("v", "z");
		Assert.Equal(2, g.mein.kakusi);
		g.Until(() => g.mein.dankai == 12);
		Assert.True(g.Shown("huku_a"));
		g.Run(6);
		g.Press("right");
		Assert.True(g.Shown("huku_b") && !g.Shown("huku_a"));
		g.Run(6);
		g.Press("right");
		Assert.True(g.Shown("huku_c") && !g.Shown("huku_b"));
		g.Run(5);
		g.Press("z");
		Assert.Equal(12, g.mein.dankai);
		g.Run(6);
		g.Press("z");
		Assert.Equal(13, g.mein.dankai);
		g.Until(() => g.mein.dankai == 20);
		g.Run(2);
		// isyou 2 goes with mesh moderuc and texture texc.
		Assert.Equal(2, g.zakuro.isyou);
		SkinnedMeshRenderer look = g.zakuro.zakuro_cube.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal("moderuc", look.sharedMesh.name);
		Assert.Equal("texc", look.material.mainTexture.name);
	}

	[Fact]
	public void Costume_choice_wraps_to_the_first_when_only_the_second_is_open()
	{
		Game g = new Game();
		// With kakusi 1, two right presses end at sentaku 0 without ever showing huku_c.
		g.mein.kakusi = 1;
		g.Until(() => g.mein.dankai == 10);
		g.Run(6);
		g.Press("z");
		g.Until(() => g.mein.dankai == 12);
		g.Run(6);
		g.Press("right");
		g.Run(6);
		g.Press("right");
		Assert.Equal(0, g.mein.sentaku);
		Assert.True(g.Shown("huku_a") && !g.Shown("huku_c"));
	}
}
