/*
 * Feeds key names into Game.Run and checks the results for movement, the arena edge, boss-facing
 * mode, the z combo, the x dash with its follow-ups, the shuriken, taking hits and dying.
 * Positions are compared on the ground plane with Game.Apart, and zakuro.patan shows the current
 * action.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 to 6 and 10: movement, the sword combo, the dash, taking damage and dying.</summary>
public class PlayerTests
{
	[Fact]
	public void Arrows_move_at_the_costume_speed_in_eight_directions()
	{
		Game g = new Game();
		g.Play();
		Vector3 start = g.player.position;
		g.Run(10, "right");
		// Ten frames of right move 2 units, which is 0.2 a frame, with kaku at 90.
		Assert.Equal(start.x + 2f, g.player.position.x, 3);
		Assert.Equal(90f, g.zakuro.kaku);
		start = g.player.position;
		g.Run(5, "up", "right");
		// Diagonal steps keep that speed: five frames cover 1 unit, not 1.41, at kaku 45.
		Assert.Equal(1f, Game.Apart(start, g.player.position), 3);
		Assert.True(g.player.position.z > start.z && g.player.position.x > start.x);
		Assert.Equal(45f, g.zakuro.kaku);
		start = g.player.position;
		g.Run(5, "left", "right");
		g.Run(5, "up", "down");
		// Opposite keys cancel, so the player does not move.
		Assert.Equal(0f, Game.Apart(start, g.player.position), 3);
	}

	[Fact]
	public void The_arena_pushes_back_and_boss_facing_mode_moves_around_the_boss()
	{
		Game g = new Game();
		g.Play();
		g.player.position = new Vector3(41f, 0f, -31f);
		g.Run(1);
		Assert.Equal(40.5f, g.player.position.x, 3);
		// One frame moves the player back from (41, -31) to (40.5, -30.5).
		Assert.Equal(-30.5f, g.player.position.z, 3);

		g.player.position = new Vector3(0f, 0f, 0f);
		g.zakuro.boss = new GameObject("boss");
		g.zakuro.boss.transform.position = new Vector3(0f, 0f, 10f);
		g.zakuro.siten = true;
		g.Run(10, "up");
		// In siten mode with the boss at z 10, up moves toward it at 0.2 a frame while the player
		// keeps facing it.
		Assert.Equal(2f, g.player.position.z, 3);
		Assert.Equal(0f, g.zakuro.kaku, 3);
		g.Run(1, "right");
		Assert.Equal(90f, g.zakuro.kaku, 3);
		Assert.Equal(0.2f, g.player.position.x, 3);
		g.Run(40, "up");
		// Holding up for 40 more frames stops the player about 5 short of the boss.
		Assert.InRange(g.player.position.z, 4.8f, 5.25f);
	}

	[Fact]
	public void Z_chains_three_slashes_each_spawned_and_removed_on_its_frame()
	{
		Game g = new Game();
		g.Play();
		float z0 = g.player.position.z;
		g.Press("z");
		Assert.Equal(200, g.zakuro.patan);
		g.Run(3);
		// The first slash prefab appears on the fourth frame after z, parented to the player.
		Assert.Null(GameObject.Find("kengekiA(Clone)"));
		g.Run(1);
		GameObject a = GameObject.Find("kengekiA(Clone)");
		Assert.Equal(g.player, a.transform.parent);
		Assert.Contains("ken_a", g.heard);
		g.Run(2);
		g.Press("z");
		// A z pressed while the slash is out removes it and chains into the next slash.
		Assert.True(a == null);
		g.Until(() => GameObject.Find("kengekiC(Clone)") != null, 6);
		g.Run(1);
		g.Press("z");
		g.Until(() => GameObject.Find("kengekiMARU(Clone)") != null, 7);
		Assert.Null(GameObject.Find("kengekiC(Clone)"));
		g.Until(() => GameObject.Find("kengekiMARU(Clone)") == null, 20);
		g.Until(() => g.zakuro.patan == 110, 25);
		// The three slashes carry the player more than 2 along +z.
		Assert.True(g.player.position.z > z0 + 2f);
	}

	[Fact]
	public void X_dashes_the_held_way_and_each_combo_stage_has_its_follow_up()
	{
		Game g = new Game();
		g.Play();
		float x0 = g.player.position.x;
		g.Press("x", "left");
		g.Run(2, "left");
		Assert.Equal(300, g.zakuro.patan);
		Assert.Equal(270f, g.zakuro.kaku);
		Assert.NotNull(GameObject.Find("dassyu_a(Clone)"));
		Assert.Contains("janpu", g.heard);
		g.Until(() => g.zakuro.patan == 110, 60);
		Assert.Null(GameObject.Find("dassyu_a(Clone)"));
		// The dash moves about 10 units the held way, and dassyu_a is gone when it ends.
		Assert.InRange(g.player.position.x, x0 - 11f, x0 - 9f);

		(string[] combo, int follow, string effect)[] stages =
		{
			(new string[0], 310, "kengekiB(Clone)"),
			(new[] { "z" }, 320, "kengekiK(Clone)"),
			(new[] { "z", "z" }, 330, "kengekiB(Clone)"),
		};
		foreach (var stage in stages)
		{
			g.Until(() => g.zakuro.patan == 110);
			g.Run(8);
			g.Press("z");
			foreach (string key in stage.combo)
			{
				g.Run(8);
				g.Press(key);
			}
			// The two-slash chain needs 21 frames before x, and the shorter chains need 6.
			g.Run(stage.combo.Length == 2 ? 21 : 6);
			g.Press("x");
			g.Run(3);
			Assert.Equal(300, g.zakuro.patan);
			g.Press("z");
			// z during the dash gives the follow-up for the combo stage it came from: 310, 320 or
			// 330.
			Assert.Equal(stage.follow, g.zakuro.patan);
			g.Until(() => GameObject.Find(stage.effect) != null, 6);
		}
	}

	[Fact]
	public void The_third_costume_throws_a_shuriken_along_its_facing()
	{
		Game g = new Game();
		g.mein.sentaku = 2;
		g.Play();
		g.Run(8);
		g.Press("x", "right");
		g.Run(2);
		g.Press("z");
		// With costume 2, z during the dash gives patan 309 and a thrown syuri.
		Assert.Equal(309, g.zakuro.patan);
		g.Until(() => GameObject.Find("syuri(Clone)") != null, 5);
		syurisc s = GameObject.Find("syuri(Clone)").GetComponent<syurisc>();
		Assert.Equal(90f, s.kakuT);
		float x = s.transform.position.x;
		g.Run(10);
		// The shuriken flies along kakuT 90 at 0.6 a frame: 6 units in 10 frames.
		Assert.Equal(x + 6f, s.transform.position.x, 2);
	}

	[Fact]
	public void Enemy_hits_cost_life_and_the_last_one_ends_the_run()
	{
		Game g = new Game();
		g.Play();
		g.zakuro.life = 2;
		g.Until(() => g.zakuro.patan == 400);
		Assert.Equal(1, g.zakuro.life);
		// A hit leaves 1 life, with the bar at 100 per point.
		Assert.Equal(100f, g.scene.Named("life").transform.localScale.x);
		Assert.Contains("dame", g.heard);
		Vector3 p = g.player.position;
		g.Run(1);
		Assert.Equal(0.1f, Game.Apart(p, g.player.position), 3);
		// During the hit, zakuro is knocked back 0.1 a frame and its collider is off.
		Assert.False(g.scene.zakuro.GetComponent<BoxCollider>().enabled);
		g.Until(() => g.zakuro.patan == 110, 20);
		g.Until(() => g.zakuro.life == 0);
		g.Until(() => g.zakuro.patan == 500, 20);
		g.Until(() => g.mein.dankai == 100, 100);
		Assert.True(g.mein.sibou);
		Assert.Empty(g.Live<Transform>());
		// The last hit leads to patan 500 and then dankai 100, with sibou set, mein emptied and
		// kamera.patan at 901.
		Assert.Equal(901, g.kamera.patan);
		Assert.Contains("baku", g.heard);
		Assert.True(g.Shown("jouge"));
		Assert.False(g.Shown("life") || g.Shown("lifewaku") || g.Shown("sousa"));
		g.Run(40);
		// 40 frames after death, the music has stopped.
		Assert.False(g.scene.bgm.GetComponent<AudioSource>().isPlaying);
	}
}
