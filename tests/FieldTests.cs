/*
 * Covers the wave loop. Killing an enemy raises mein.taosi and spawns a replacement on a 30-unit
 * ring around the player. Forcing toujou and sitai ends the wave and brings the boss. taosi drives
 * the digit sprites. onigiri drops heal, and dying leads to game over or to the continue choice
 * depending on con. Each case builds a fresh Game and plays to dankai 90 first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 to 9 and 11: enemy waves, the kill counter, the healing pickup, game over and continue.</summary>
public class FieldTests
{
	[Fact]
	public void A_killed_enemy_counts_and_is_replaced_on_a_ring_around_the_player()
	{
		Game g = new Game();
		g.Play();
		Assert.Equal(10, g.mein.patang);
		tekiAsc first = g.Live<tekiAsc>()[0];
		// A fresh enemy dies to one strike: taosi goes to 1, patan to 100, and a kiriefe effect is
		// attached.
		g.Strike(first.gameObject, () => first.life);
		Assert.Equal(1, g.mein.taosi);
		Assert.Equal(100, first.patan);
		Assert.NotNull(first.transform.FindChild("kiriefe(Clone)"));
		g.Run(1);
		tekiAsc spawned = g.Live<tekiAsc>().Last();
		Assert.Equal(5, g.Live<tekiAsc>().Count);
		Assert.Equal(1, g.mein.toujou);
		Assert.Equal((10f, 0.2f, 1, 1), (spawned.life, spawned.speed, spawned.moderu, spawned.tex));
		// The replacement appears between 29.5 and 30.5 from the player, measured on the ground.
		Assert.InRange(Game.Apart(spawned.transform.position, g.player.position), 29.5f, 30.5f);
		g.Run(2);
		Assert.Equal(10, spawned.patan);
		g.Until(() => first == null, 150);

		int[] seen = new int[4];
		g.Until(() =>
		{
			// IndexOf gives -1 for any other patan, so +1 puts those in slot 0 and patan 30, 31
			// and 35 in slots 1 to 3. Counting stops once any enemy holds a ken_A sword.
			foreach (tekiAsc t in g.Live<tekiAsc>()) seen[System.Array.IndexOf(new[] { 30, 31, 35 }, t.patan) + 1]++;
			return g.Live<tekiAsc>().Any(t => t.transform.FindChild("ken_A(Clone)") != null);
		});
		Assert.All(seen.Skip(1), n => Assert.True(n > 0));
		// The enemy sword carries the tekiken tag.
		Assert.Equal("tekiken", g.Live<tekiAsc>().Select(t => t.transform.FindChild("ken_A(Clone)")).First(k => k != null).tag);
	}

	[Fact]
	public void The_wave_ends_after_its_spawns_and_the_enemies_retreat()
	{
		Game g = new Game();
		g.Play();
		g.mein.toujou = 20;
		// With toujou at 20 and one sitai, the next spawn is the large kind (life 150, moderu 3,
		// tex 6).
		g.mein.sitai = 1;
		g.Run(1);
		tekiAsc big = g.Live<tekiAsc>().Last();
		Assert.Equal((150f, 3, 6), (big.life, big.moderu, big.tex));
		g.mein.toujou = 29;
		g.mein.sitai = 2;
		g.Run(1);
		Assert.Equal(11, g.mein.patang);
		// toujou 29 with sitai 2 makes patang 11 and clears sitai. The following frame sets patang
		// to 10000 and brings bossA.
		Assert.Equal(0, g.mein.sitai);
		g.Run(1);
		Assert.Equal(10000, g.mein.patang);
		Assert.NotNull(GameObject.Find("bossA(Clone)"));
		g.Run(2);
		// Within two frames the enemies switch to patan 1000, and within 200 more they are all
		// gone.
		Assert.All(g.Live<tekiAsc>(), t => Assert.Equal(1000, t.patan));
		g.Run(200);
		Assert.Empty(g.Live<tekiAsc>());

		Game third = new Game();
		third.Play(3);
		third.mein.toujou = 30;
		third.mein.sitai = 1;
		third.Run(1);
		// On stage 3 a toujou of 30 still leaves patang at 10. Only the next spawn closes the
		// wave.
		Assert.Equal(10, third.mein.patang);
		third.mein.sitai = 1;
		third.Run(1);
		Assert.Equal(11, third.mein.patang);
	}

	[Fact]
	public void Kill_digits_show_the_count_with_tens_from_10_and_hundreds_from_100()
	{
		Game g = new Game();
		g.Play();
		g.mein.taosi = 7;
		g.Run(1);
		Assert.Equal("7", g.Digit("suu1"));
		Assert.False(g.Shown("suu2") || g.Shown("suu3"));
		g.mein.taosi = 12;
		g.Run(1);
		Assert.Equal(("2", "1"), (g.Digit("suu1"), g.Digit("suu2")));
		Assert.True(g.Shown("suu2") && !g.Shown("suu3"));
		g.mein.taosi = 105;
		g.Run(1);
		// The digits read right to left: 105 gives suu1 "5", suu2 "0", suu3 "1". suu2 is shown
		// from 10 and suu3 from 100.
		Assert.Equal(("5", "0", "1"), (g.Digit("suu1"), g.Digit("suu2"), g.Digit("suu3")));
		Assert.True(g.Shown("suu3"));
	}

	[Fact]
	public void A_dropped_onigiri_heals_3_up_to_10_or_expires_when_left()
	{
		Game g = new Game();
		g.Play();
		onigirisc[] drops = new onigirisc[2];
		for (int i = 0; i < 2; i++)
		{
			tekiAsc t = g.Live<tekiAsc>()[0];
			// otosu makes the enemy drop an onigiri when it dies. Until waits for drop number i +
			// 1.
			t.otosu = true;
			g.Strike(t.gameObject, () => t.life);
			g.Until(() => g.Live<onigirisc>().Count == i + 1, 200);
			drops[i] = g.Live<onigirisc>()[i];
		}
		g.immortal = false;
		g.zakuro.life = 5;
		g.player.position = drops[0].transform.position;
		g.Run(1);
		Assert.Equal(8, g.zakuro.life);
		// 5 plus 3 gives 8, and the life bar is scaled 100 per point, so 800.
		Assert.Equal(800f, g.scene.Named("life").transform.localScale.x);
		Assert.Contains("kaihuku", g.heard);
		g.Run(50);
		Assert.True(drops[0] == null);

		g.zakuro.life = 9;
		g.player.position = drops[1].transform.position;
		g.Run(2);
		Assert.Equal(10, g.zakuro.life);
		// 9 plus 3 is capped at 10, with the bar at 1000.
		Assert.Equal(1000f, g.scene.Named("life").transform.localScale.x);

		g.Until(() => drops[1] == null, 60);
		tekiAsc last = g.Live<tekiAsc>()[0];
		last.otosu = true;
		g.Strike(last.gameObject, () => last.life);
		g.Until(() => g.Live<onigirisc>().Count == 1, 200);
		onigirisc left = g.Live<onigirisc>()[0];
		// Standing 5 off on x and z keeps the player from picking the drop up while it ages.
		g.player.position = left.transform.position + new Vector3(5f, 0f, 5f);
		g.Until(() => left.t == 480, 500);
		// At t 480 the material's red channel reads 3. At t 619, two more frames remove the drop.
		Assert.Equal(3f, left.GetComponent<MeshRenderer>().material.color.r);
		g.Until(() => left.t == 619, 150);
		g.Run(2);
		Assert.True(left == null);
	}

	[Fact]
	public void Game_over_on_stage_1_and_the_continue_choice_on_later_stages()
	{
		Game g = new Game();
		g.Play();
		g.zakuro.life = 1;
		g.Until(() => g.mein.dankai == 110);
		// On stage 1 death leads straight to game over, with no continue prompt.
		Assert.True(g.Shown("go") && !g.Shown("konte"));
		g.Run(11);
		g.Press("z");
		g.Until(() => g.mein.dankai == 10, 60);
		Assert.True(g.Shown("title") && g.Shown("start") && !g.Shown("go"));

		foreach (bool yes in new[] { true, false })
		{
			Game later = new Game();
			later.Play(2);
			later.zakuro.life = 1;
			later.Until(() => later.mein.dankai == 101);
			Assert.True(later.Shown("konte") && later.Shown("maru_a"));
			later.Run(11);
			later.Press("right");
			// right moves the cursor from maru_a to maru_b, and left moves it back.
			Assert.True(later.Shown("maru_b") && !later.Shown("maru_a"));
			if (yes)
			{
				later.Run(11);
				later.Press("left");
				Assert.True(later.Shown("maru_a"));
			}
			later.Run(1);
			later.Press("z");
			// z confirms: dankai 102 continues, and 110 is game over.
			Assert.Equal(yes ? 102 : 110, later.mein.dankai);
			Assert.Equal(!yes, later.Shown("go"));
			if (yes)
			{
				later.Until(() => later.mein.dankai == 25, 100);
				Assert.Equal(2, later.mein.con);
				Assert.Equal(0, later.mein.taosi);
				later.Until(() => later.mein.dankai == 90, 100);
				later.Run(1);
				// Continuing restarts stage 2 with taosi at 0 and four enemies once play resumes.
				Assert.Equal(4, later.Live<tekiAsc>().Count);
			}
		}
	}
}
