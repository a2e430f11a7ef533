/*
 * Checks the ending, the music, the camera and two placed parts: the practice target and the
 * centipede spawner. Each case writes state fields directly (dankai, bgm with narasu, patanb,
 * yurasi) or places prefabs, then steps frames and checks positions, sprites and audio.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Jobs 16 to 19: the ending, the music, the camera, and the parts placed in a scene.</summary>
public class PartsTests
{
	[Fact]
	public void Ending_shows_the_costume_art_then_the_credits_opens_costumes_by_kills_and_returns_to_the_title()
	{
		// Two runs: costume 2 with 100 kills opens kakusi 2, shows ed_c and the urawaza sprite.
		// Costume 0 with 70 kills opens kakusi 1 and shows ed_a.
		foreach ((int sentaku, int kills, int kakusi, string art) in new[] { (2, 100, 2, "ed_c"), (0, 70, 1, "ed_a") })
		{
			Game g = new Game();
			g.mein.sentaku = sentaku;
			g.Play();
			g.mein.taosi = kills;
			// Writing 1000 into dankai jumps straight into the ending.
			g.mein.dankai = 1000;
			g.Run(10);
			Assert.True(g.Shown("jouge") && !g.Shown("sousa"));
			Assert.Contains("bgm1", g.heard);
			g.Until(() => g.mein.dankai == 1001, 200);
			// Shown also needs alpha above 0, so the art is enabled at 1001 but only visible by
			// 1002.
			Assert.True(g.scene.Named(art).GetComponent<SpriteRenderer>().enabled);
			g.Until(() => g.mein.dankai == 1002, 60);
			Assert.True(g.Shown(art) && g.Shown("owari"));
			g.Run(81);
			g.Press("z");
			// After 81 frames, z moves to the credits at dankai 1010.
			Assert.Equal(1010, g.mein.dankai);
			Assert.True(g.Shown("ed01") && !g.Shown(art));
			Assert.Equal(kakusi, g.mein.kakusi);
			Assert.Equal(sentaku == 2, g.Shown("urawaza"));
			Assert.Equal(0, g.mein.sentaku);
			g.Run(121);
			Assert.Equal(10, g.mein.dankai);
			Assert.True(g.Shown("title") && g.Shown("start") && !g.Shown("ed01"));
			// Back on the title, nothing is parented to mein and the music has stopped.
			Assert.Empty(g.Live<Transform>());
			Assert.False(g.scene.bgm.GetComponent<AudioSource>().isPlaying);
		}
	}

	[Fact]
	public void Music_plays_track_1_or_2_and_0_fades_both_out()
	{
		Game g = new Game();
		g.Run(1);
		bgmsc music = g.scene.bgm.GetComponent<bgmsc>();
		AudioSource[] tracks = g.scene.bgm.GetComponents<AudioSource>();
		(music.bgm, music.narasu) = (1, true);
		g.Run(1);
		(music.bgm, music.narasu) = (2, true);
		g.Run(1);
		Assert.True(tracks[0].isPlaying && tracks[1].isPlaying);
		Assert.Equal(new[] { "bgm1", "bgm2" }, g.heard);
		(music.bgm, music.narasu) = (0, true);
		g.Run(10);
		Assert.Equal(0.4f, tracks[1].volume, 3);
		g.Run(21);
		Assert.False(tracks[0].isPlaying || tracks[1].isPlaying || music.narasu);
		// After 31 frames both tracks are stopped, narasu is cleared and track 1's volume is back
		// at 0.6.
		Assert.Equal(0.6f, tracks[0].volume);
	}

	[Fact]
	public void Camera_eases_after_the_player_within_its_bounds_and_flashes_bloom()
	{
		Game g = new Game();
		g.Play();
		Transform cam = g.scene.kamera.transform;
		float x = cam.position.x;
		g.player.position = new Vector3(10f, 0f, 0f);
		g.Run(1);
		// Each frame the camera covers a fifth of the gap: from x 0 toward 10 it moves to 2.
		Assert.Equal(x + (10f - x) / 5f, cam.position.x, 3);
		g.player.position = new Vector3(50f, 0f, 26f);
		g.Run(40);
		Assert.Equal(35f, cam.position.x, 1);
		// With the player at (50, 26), the camera stops at x 35 and z 7.
		Assert.Equal(7f, cam.position.z, 1);

		Bloom bloom = g.scene.kamera.GetComponent<Bloom>();
		// A patanb of 10 starts a bloom flash at intensity 1. It falls below 0.03 within 50
		// frames, and the next frame switches bloom off and resets patanb to 0.
		g.kamera.patanb = 10;
		g.Run(1);
		Assert.True(bloom.enabled);
		Assert.Equal(1f, bloom.bloomIntensity);
		g.Run(50);
		Assert.True(bloom.enabled && bloom.bloomIntensity < 0.03f);
		g.Run(1);
		Assert.False(bloom.enabled);
		Assert.Equal(0, g.kamera.patanb);
	}

	[Fact]
	public void Camera_shake_starts_with_its_0_2_step_every_time_and_ends_after_40_frames()
	{
		Game g = new Game();
		g.Play();
		g.immortal = true;
		g.mein.toujou = 30;
		// Entering the stage 1 boss fight puts the camera at the fixed height of 15 that the shake
		// is measured from.
		g.Until(() => g.kamera.patan == 33, 400);
		g.Press("z");
		g.Run(5);
		Transform cam = g.scene.kamera.transform;
		Assert.Equal(15f, cam.position.y, 3);
		// The shake is run twice to check that it restarts from its first 0.2 step each time.
		for (int shake = 0; shake < 2; shake++)
		{
			g.kamera.yurasi = true;
			float[] heights = new float[41];
			for (int i = 0; i < 41; i++)
			{
				g.Run(1);
				heights[i] = cam.position.y - 15f;
			}
			Assert.Equal(0.2f, heights[0], 3);
			Assert.Equal(0.2f, heights[4], 3);
			Assert.Equal(0f, heights[5], 3);
			// After the first five frames at 0.2 and a frame at 0, the measured offsets fall 0.05
			// every ten frames: 0.15, 0.1, 0.05, then 0 with yurasi cleared.
			Assert.Equal(0.15f, heights[10], 3);
			Assert.Equal(0.1f, heights[20], 3);
			Assert.Equal(0.05f, heights[30], 3);
			Assert.False(g.kamera.yurasi);
			Assert.Equal(0f, heights[40], 3);
		}
	}

	[Fact]
	public void Practice_target_takes_each_hit_once_per_knockback_and_is_pushed_away()
	{
		Game g = new Game();
		g.Play();
		GameObject target = g.scene.PlaceTarget(g.player.position + new Vector3(0f, 0f, 2f));
		a_tesuto t = target.GetComponent<a_tesuto>();
		float z = target.transform.position.z;
		g.Strike(target, () => t.life);
		Assert.Equal(90, t.life);
		g.Run(5);
		// The slash takes 10 once. Five frames later life is still 90, and the target has been
		// pushed 1.5 along +z.
		Assert.Equal(90, t.life);
		Assert.Equal(z + 1.5f, target.transform.position.z, 2);
		g.Until(() => g.zakuro.patan == 110, 20);
		g.Run(7);
		int before = t.life;
		g.Strike(target, () => t.life, true);
		// A heavy strike takes 30 from the target.
		Assert.Equal(before - 30, t.life);
	}

	[Fact]
	public void Spawner_makes_a_head_rises_chases_is_knocked_back_and_its_death_counts_for_the_final_boss()
	{
		Game g = new Game();
		g.immortal = true;
		g.Play();
		// The final boss is placed by hand so the spawner has a boss to report its kill to.
		bossDsc boss = ((GameObject)Object.Instantiate(g.scene.bossD, new Vector3(0f, 0f, 25f), Quaternion.Euler(0f, 180f, 0f))).GetComponent<bossDsc>();
		g.Until(() => boss.patan == 15, 400);
		GameObject body = g.scene.PlaceMukade(new Vector3(15f, -2f, -15f));
		mukadesc m = body.GetComponent<mukadesc>();
		g.Run(4);
		Assert.NotNull(GameObject.Find("ban0"));
		// Four frames in, the head ban0 exists and the body is still below ground. It rises to y 0
		// within 30 frames.
		Assert.True(body.transform.position.y < 0f);
		g.Until(() => body.transform.position.y == 0f, 30);
		float apart = Game.Apart(body.transform.position, g.player.position);
		g.Run(20);
		// The body closes more than 1 unit on the player in 20 frames.
		Assert.True(Game.Apart(body.transform.position, g.player.position) < apart - 1f);
		g.Strike(body, () => m.life);
		float z = body.transform.position.z;
		g.Run(5);
		// A hit pushes the body more than 1.5 along +z within five frames.
		Assert.True(body.transform.position.z > z + 1.5f);
		m.life = 10;
		g.Strike(body, () => m.life);
		g.Run(1);
		// A killing blow raises the boss's taosi to 1, and the body is destroyed 82 frames later.
		Assert.Equal(1, boss.taosi);
		g.Run(82);
		Assert.True(body == null);
	}
}
