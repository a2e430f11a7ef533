/*
 * Checks three rules the other jobs rely on: each centipede segment replays the path of the
 * segment ahead of it after ten frames, an enemy sword hurts zakuro at most once every 30 frames
 * and never during a dash, and the knockback on an enemy lasts a fixed number of frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the follow buffer, one hurt per contact, the knockback ends.</summary>
public class RuleTests
{
	[Fact]
	public void Each_centipede_segment_stands_where_its_predecessor_was_10_frames_before()
	{
		Game g = new Game();
		g.immortal = true;
		g.Play();
		Object.Instantiate(g.scene.bossD, new Vector3(0f, 0f, 25f), Quaternion.Euler(0f, 180f, 0f));
		g.Run(2);
		GameObject head = (GameObject)Object.Instantiate(g.scene.mukadeX, new Vector3(0f, 0f, 25f), Quaternion.Euler(0f, 0f, 0f));
		head.transform.parent = g.scene.mein.transform;
		// The head is set up by hand under mein with ban 0, next to a placed final boss.
		head.GetComponent<mukadeXsc>().ban = 0;
		g.Until(() => GameObject.Find("ban2") != null, 10);
		Transform[] chain = { head.transform, GameObject.Find("ban1").transform, GameObject.Find("ban2").transform };
		List<Vector3>[] trail = { new List<Vector3>(), new List<Vector3>(), new List<Vector3>() };
		for (int f = 0; f < 80; f++)
		{
			g.Run(1);
			for (int i = 0; i < 3; i++) trail[i].Add(chain[i].position);
		}
		// From frame 30 onward, segment i at frame f stands exactly where segment i-1 stood at
		// frame f-10, on both x and z.
		for (int f = 30; f < 80; f++)
		{
			for (int i = 1; i < 3; i++)
			{
				Assert.Equal(trail[i - 1][f - 10].x, trail[i][f].x);
				Assert.Equal(trail[i - 1][f - 10].z, trail[i][f].z);
			}
		}
	}

	/// <summary>On the title, where no enemy comes, with attacks turned on as play turns them on.</summary>
	[Fact]
	public void A_sword_left_in_contact_hurts_once_in_30_frames_and_never_during_a_dash()
	{
		Game g = new Game();
		// Play is skipped, so no enemy spawns, and kougeki is switched on by hand.
		g.Until(() => g.mein.dankai == 10);
		g.zakuro.kougeki = true;
		g.Run(8);
		g.Press("x");
		GameObject sword = (GameObject)Object.Instantiate(g.scene.tekiA.GetComponent<tekiAsc>().ken_A, g.player.position, Quaternion.Euler(0f, 0f, 0f));
		for (int i = 0; i < 40; i++)
		{
			sword.transform.position = g.player.position;
			g.Run(1);
		}
		// A dash started with x keeps zakuro from being hurt through 40 frames of contact.
		Assert.Equal(10, g.zakuro.life);
		g.Until(() => g.zakuro.patan == 110, 30);
		sword.transform.position = g.player.position;
		g.Run(1);
		Assert.Equal(9, g.zakuro.life);
		for (int i = 0; i < 29; i++)
		{
			sword.transform.position = g.player.position;
			g.Run(1);
		}
		Assert.Equal(9, g.zakuro.life);
		sword.transform.position = g.player.position;
		g.Run(1);
		// After the first hurt, 29 more frames of contact cost nothing, and the 31st costs one
		// more.
		Assert.Equal(8, g.zakuro.life);
		Object.Destroy(sword);

		g.Until(() => g.zakuro.patan == 110, 30);
		g.Run(20);
		Object.Instantiate(g.scene.bossA.GetComponent<bossAsc>().ken_A, g.player.position, Quaternion.Euler(0f, 0f, 0f));
		g.Run(1);
		Vector3 p = g.player.position;
		g.Run(1);
		// A bossA sword pushes zakuro back 0.4 a frame, against 0.1 for an ordinary enemy hit.
		Assert.Equal(0.4f, Game.Apart(p, g.player.position), 3);
	}

	[Fact]
	public void An_enemy_knockback_lasts_5_frames_for_a_slash_and_8_for_a_heavy_slash()
	{
		Game g = new Game();
		g.Play();
		tekiAsc enemy = g.Live<tekiAsc>()[0];
		foreach ((bool heavy, int frames) in new[] { (false, 5), (true, 8) })
		{
			// Life is reset to 100 so the enemy survives both strikes.
			enemy.life = 100f;
			g.Strike(enemy.gameObject, () => enemy.life, heavy);
			Assert.Equal(85, enemy.patan);
			g.Run(frames - 1);
			Assert.Equal(85, enemy.patan);
			g.Run(1);
			// patan 85 holds for 5 frames after a slash and 8 after a heavy slash, then returns to
			// 30.
			Assert.Equal(30, enemy.patan);
		}
	}
}
