/*
 * Drives the four boss fights through the Game harness. Play starts a stage and Entrance forces
 * its wave to close and waits out the boss's arrival. Each test then steps frames with Until until
 * the boss's patan reaches the next phase, and lands hits with Strike or Touch. Before a strike,
 * boss life is set directly so that one slash crosses a threshold: 160 before the rage phase, 10
 * before the kill. Dies then checks that the boss object outlives the switch to the next con.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Jobs 12 to 15: the four bosses, from the end of their wave to their death.</summary>
public class BossTests
{
	/// <summary>Ends the wave with its last spawn counted, and waits out the boss's entrance; zakuro is kept alive.</summary>
	static void Entrance(Game g, int spawns, int closing, string title)
	{
		// Game.Run resets zakuro's life to 10 before every frame while the wave's enemies keep
		// attacking during the long wait.
		g.immortal = true;
		// Writing the spawn count into toujou closes the wave without killing its enemies one by
		// one.
		g.mein.toujou = spawns;
		// Until fails the test if kamera.patan has not reached the stage's closing value within
		// 400 frames.
		g.Until(() => g.kamera.patan == closing, 400);
		Assert.True(g.Shown(title));
		Assert.Contains("baku", g.heard);
		Assert.True(g.scene.kamera.GetComponent<Bloom>().enabled);
		Assert.False(g.zakuro.sousa);
		// One frame of z dismisses the title and restores control, with kamera.patan at 25.
		g.Press("z");
		Assert.Equal(25, g.kamera.patan);
		Assert.True(g.zakuro.sousa && !g.Shown(title));
	}

	/// <summary>The last hit (its life set to 10 first) and the death count-down that opens the next stage.</summary>
	static void Dies(Game g, GameObject boss, System.Func<float> life, int nextCon)
	{
		// With life at 10, a single landed slash is enough, and the next line checks that it
		// brought life to 0 or below.
		g.Strike(boss, life);
		Assert.True(life() <= 0);
		g.Until(() => g.mein.con == nextCon, 300);
		// The boss must still exist when con changes, and must then be gone within 40 frames.
		Assert.Equal(0, g.mein.patang);
		Assert.True(boss != null);
		g.Until(() => boss == null, 40);
	}

	[Fact]
	public void Stage_1_boss_enters_chases_thrusts_rages_and_opens_stage_2()
	{
		Game g = new Game();
		g.Play();
		Entrance(g, 30, 33, "be_a");
		bossAsc boss = g.Boss<bossAsc>();
		Assert.Equal(30, boss.patan);
		// The sword child only appears during an attack, so the first strike lands while the boss
		// is armed.
		g.Until(() => boss.transform.FindChild("ken_bA(Clone)") != null);
		g.Strike(boss.gameObject, () => boss.life);
		Assert.Equal(290f, boss.life);
		g.Until(() => boss.patan == 30, 30);
		g.Touch(boss.gameObject, g.zakuro.gekiA, g.zakuro.gekiK);
		// gekiA and gekiK together in one frame take 40: 290 to 250.
		Assert.Equal(250f, boss.life);
		g.Until(() => boss.patan == 30, 30);
		g.Touch(boss.gameObject, g.zakuro.gekiK);
		// gekiK alone takes 30: 250 to 220.
		Assert.Equal(220f, boss.life);

		// One slash of 10 brings 160 to 150, which is what moves the boss into patan 300 with
		// camera shake.
		boss.life = 160f;
		g.Strike(boss.gameObject, () => boss.life);
		g.Until(() => boss.patan == 300, 30);
		Assert.True(g.kamera.yurasi);
		g.Until(() => boss.patan == 210, 70);
		Assert.Equal(3, g.heard.Count(c => c == "hiB"));
		g.Until(() => boss.patan == 400, 60);
		Assert.NotNull(boss.transform.FindChild("tameefe(Clone)"));
		g.Until(() => GameObject.Find("bossAtama(Clone)") != null, 50);
		// The head spawns 2 above the boss, checked to one decimal place.
		Assert.Equal(boss.transform.position.y + 2f, GameObject.Find("bossAtama(Clone)").transform.position.y, 1);

		boss.life = 10f;
		Dies(g, boss.gameObject, () => boss.life, 2);
		g.Run(1);
		// One frame into stage 2, four tekiAsc are live under mein.
		Assert.Equal(4, g.Live<tekiAsc>().Count);
	}

	[Fact]
	public void Stage_2_boss_slashes_throws_a_tornado_dashes_in_a_vortex_and_opens_stage_3()
	{
		Game g = new Game();
		g.Play(2);
		Entrance(g, 30, 38, "be_b");
		bossBsc boss = g.Boss<bossBsc>();
		// Each frame the player is put back 15 units on -z from the boss, holding that distance
		// until the boss reaches patan 50.
		g.Until(() => { g.player.position = boss.transform.position + new Vector3(0f, 0f, -15f); return boss.patan == 50; }, 200);
		g.Until(() => GameObject.Find("bossBtatumaki(Clone)") != null, 30);
		bossBtatumakisc tornado = GameObject.Find("bossBtatumaki(Clone)").GetComponent<bossBtatumakisc>();
		// The tornado is parented to mein, not to the boss, so it stays where it was thrown.
		Assert.Equal(g.scene.mein.transform, tornado.transform.parent);
		g.Until(() => boss.patan == 30, 250);
		g.Until(() => boss.transform.FindChild("ken_bB(Clone)") != null);
		g.Touch(boss.gameObject, g.zakuro.gekiB, g.zakuro.gekiK);
		Assert.Equal(340f, boss.life);

		// 160 minus one slash gives 150 again, which switches to patan 300 with the bossBuzu
		// vortex.
		boss.life = 160f;
		g.Strike(boss.gameObject, () => boss.life);
		g.Until(() => boss.patan == 300, 120);
		Assert.NotNull(boss.transform.FindChild("bossBuzu(Clone)"));
		Assert.True(g.kamera.yurasi);
		g.Until(() => boss.patan == 200, 400);

		boss.life = 10f;
		Dies(g, boss.gameObject, () => boss.life, 3);
	}

	[Fact]
	public void Stage_3_boss_survives_its_first_hits_walks_targets_strikes_and_turns_harsh_at_150()
	{
		Game g = new Game();
		g.Play(3);
		Entrance(g, 32, 43, "be_c");
		bossCsc boss = g.Boss<bossCsc>();
		g.Until(() => boss.patan == 30, 140);
		// The boss walks to (15, 0, 20) on the ground before its first attack phase.
		Assert.True(Game.Apart(boss.transform.position, new Vector3(15f, 0f, 20f)) < 1f);
		g.Strike(boss.gameObject, () => boss.life);
		Assert.Equal(290f, boss.life);
		// The first hit costs 10 and puts the boss into patan 85, which returns to 20 within 10
		// frames.
		Assert.Equal(85, boss.patan);
		g.Until(() => boss.patan == 20, 10);

		// With the player far away in the corner, the boss takes patan 40 and its bossCkenA sword
		// starts at patan 0.
		g.player.position = new Vector3(-20f, 0f, -20f);
		g.Until(() => boss.patan == 40, 300);
		g.Until(() => GameObject.Find("bossCkenA(Clone)") != null, 10);
		Assert.Equal(0, GameObject.Find("bossCkenA(Clone)").GetComponent<bossCken>().patan);
		Assert.True(g.kamera.yurasi);
		g.Until(() => boss.patan == 30, 120);
		// With the player 8 units in front, the bossCkenB attack is used instead, with patan 1.
		g.player.position = boss.transform.position + new Vector3(0f, 0f, -8f);
		g.Until(() => GameObject.Find("bossCkenB(Clone)") != null, 60);
		Assert.Equal(1, GameObject.Find("bossCkenB(Clone)").GetComponent<bossCken>().patan);

		g.player.position = new Vector3(-20f, 0f, -20f);
		g.Until(() => boss.patan == 40, 200);
		g.Until(() => boss.patan == 30, 120);
		// 160 minus 10 reaches 150, the point at which the boss turns harsh (patan 60 and on).
		boss.life = 160f;
		g.Strike(boss.gameObject, () => boss.life);
		g.Until(() => boss.patan == 60, 20);
		g.Until(() => boss.patan == 68, 200);
		float away = Game.Apart(g.player.position, boss.transform.position);
		g.Until(() => boss.patan == 70, 60);
		Assert.Equal(2, GameObject.Find("bossCkenB(Clone)").GetComponent<bossCken>().patan);
		// The distance taken at patan 68 has to shrink by patan 70, while bossCkenB runs with
		// patan 2.
		Assert.True(Game.Apart(g.player.position, boss.transform.position) < away);
		g.Until(() => boss.patan == 69, 220);
		g.Until(() => boss.patan == 70, 20);
		Assert.NotNull(GameObject.Find("bossCkenA(Clone)"));

		boss.life = 10f;
		Dies(g, boss.gameObject, () => boss.life, 4);
	}

	[Fact]
	public void Final_boss_sends_three_centipedes_shoots_takes_setuko_and_its_death_starts_the_ending()
	{
		Game g = new Game();
		// Set before Play because the guards attack as soon as the stage begins.
		g.immortal = true;
		g.Play(4);
		g.Until(() => GameObject.Find("bossD(Clone)") != null, 5);
		bossDsc boss = g.Boss<bossDsc>();
		g.Run(3);
		Assert.Equal(4, g.Live<tekiAsc>().Count);
		// The four guards wait at patan 5 under a dusk skybox, with the second bgm track playing.
		Assert.All(g.Live<tekiAsc>(), t => Assert.Equal(5, t.patan));
		Assert.Equal("dusk", RenderSettings.skybox.name);
		Assert.True(g.scene.bgm.GetComponents<AudioSource>()[1].isPlaying);
		g.Until(() => g.kamera.patan == 45, 20);
		g.Until(() => boss.patan == 15, 400);
		g.Run(1);
		// Once the boss reaches patan 15 the guards leave patan 5, and each of them is then
		// killed.
		Assert.All(g.Live<tekiAsc>(), t => Assert.NotEqual(5, t.patan));
		foreach (tekiAsc guard in g.Live<tekiAsc>()) g.Strike(guard.gameObject, () => guard.life);
		g.Until(() => boss.patan == 30, 60);

		// Three rings, one per centipede. After each ring, keitai goes up by one and life is
		// checked at 1000 minus 50 per ring: 950, 900, then 850.
		for (int ring = 1; ring <= 3; ring++)
		{
			boss.life = 805f;
			g.Strike(boss.gameObject, () => boss.life);
			g.Until(() => boss.patan == 40, 20);
			Assert.Equal(1000f - ring * 50, boss.life);
			g.Until(() => GameObject.Find("ban0") != null, 80);
			g.Until(() => GameObject.Find("ban7") != null, 40);
			// The centipede has eight segments, ban0 to ban7.
			Assert.Null(GameObject.Find("ban8"));
			mukadeXsc head = GameObject.Find("ban0").GetComponent<mukadeXsc>();
			g.Until(() => boss.patan == 45, 100);
			// The head's life is set to 10 so one strike kills it, which sends the boss back to
			// patan 30.
			head.life = 10;
			g.Strike(head.gameObject, () => head.life);
			g.Until(() => boss.patan == 30, 60);
			Assert.Equal(ring + 1, boss.keitai);
			// The next ring only starts once the last segment is gone.
			g.Until(() => GameObject.Find("ban7") == null, 100);
		}

		boss.life = 805f;
		g.Strike(boss.gameObject, () => boss.life);
		g.Until(() => boss.patan == 55, 100);
		g.Until(() => GameObject.Find("gun(Clone)") != null, 50);
		// A second strike from 685 moves the boss from the gun phase (patan 55) to patan 60,
		// taking control from zakuro.
		boss.life = 685f;
		g.Strike(boss.gameObject, () => boss.life);
		g.Until(() => boss.patan == 60, 20);
		Assert.False(g.zakuro.sousa);
		g.Until(() => boss.patan == 65, 500);
		GameObject setu = GameObject.Find("setuko(Clone)");
		Assert.Equal(boss.transform, setu.transform.parent);
		Assert.True(g.zakuro.siten && g.Shown("ui_a04batu"));
		// At patan 65 the boss holds setuko as a child, boss-facing mode (siten) is on, and life
		// is 50.
		Assert.Equal(50f, boss.life);
		g.Until(() => boss.patan == 66, 420);
		g.Until(() => setu.GetComponent<setusc>().patan == 21, 80);
		// setuko is unparented once its own patan reaches 21.
		Assert.Null(setu.transform.parent);
		g.Until(() => boss.patan == 70, 40);

		g.Strike(boss.gameObject, () => boss.life, true);
		// A heavy strike takes 30: 50 to 20. A second one ends the fight and turns the skybox to
		// day.
		Assert.Equal(20f, boss.life);
		g.Strike(boss.gameObject, () => boss.life, true);
		Assert.Equal("day", RenderSettings.skybox.name);
		Vector3 at = boss.transform.position;
		g.player.position = at + new Vector3(-5f, 0f, -4f);
		boss.ts = 1;
		g.Run(10);
		// With ts at 1 and the player to its lower left, the boss drifts more than 2 along +x and
		// 0.5 along +z in 10 frames.
		Assert.True(boss.transform.position.x - at.x > 2f && boss.transform.position.z - at.z > 0.5f);
		g.Until(() => g.mein.dankai == 75, 300);
		g.Until(() => g.mein.dankai == 1000, 60);
		// The ending (dankai 1000) sets kamera and setusc patan to 1000 as well.
		Assert.Equal((1000, 1000), (g.kamera.patan, setu.GetComponent<setusc>().patan));
		Assert.True(g.zakuro.patan >= 1000);
	}
}
