using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the start does: the scene from example/, one Player.Frame a frame.</summary>
public class Game
{
	public readonly Scene scene = new Scene();
	public readonly List<string> heard = new List<string>();

	public meinsc mein => scene.mein.GetComponent<meinsc>();
	public zakurosc zakuro => scene.zakuro.GetComponent<zakurosc>();
	public kamerasc kamera => scene.kamera.GetComponent<kamerasc>();
	public Transform player => scene.zakuro.transform;

	/// <summary>Sets zakuro's life back to 10 before each frame, for the tests of what it fights.</summary>
	public bool immortal;

	public void Run(int frames, params string[] keys)
	{
		for (int i = 0; i < frames; i++)
		{
			if (immortal) zakuro.life = 10;
			Player.Frame(keys);
			heard.AddRange(Player.played);
		}
	}

	/// <summary>One frame with the key going down.</summary>
	public void Press(params string[] keys) => Run(1, keys);

	public void Until(Func<bool> reached, int most = 3000)
	{
		for (int i = 0; !reached(); i++)
		{
			Assert.True(i < most, "not reached in " + most + " frames");
			Run(1);
		}
	}

	/// <summary>From boot to play (dankai 90) on stage con, skipping the opening.</summary>
	public void Play(int con = 1)
	{
		mein.con = con;
		Until(() => mein.dankai == 10);
		Run(6);
		Press("z");
		if (con == 1)
		{
			Until(() => mein.dankai == 21);
			Press("z");
		}
		Until(() => mein.dankai == 90);
		Run(1);
	}

	/// <summary>Distance on the ground (x, z).</summary>
	public static float Apart(Vector3 a, Vector3 b) => Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z));

	public bool Shown(string name)
	{
		SpriteRenderer r = scene.Named(name).GetComponent<SpriteRenderer>();
		return r.enabled && r.color.a > 0f;
	}

	public string Digit(string name) => scene.Named(name).GetComponent<SpriteRenderer>().sprite.name;

	/// <summary>The scripts T on the objects that the game parents to mein: enemies, bosses, drops.</summary>
	public List<T> Live<T>() => scene.mein.transform.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null).ToList();

	public T Boss<T>() => Live<T>().Single();

	/// <summary>zakuro's attacks (gekiA, gekiB, gekiK...) all on the target in one frame, in this order.</summary>
	public void Touch(GameObject target, params GameObject[] hits)
	{
		List<UnityEngine.Object> placed = hits.Select(h => UnityEngine.Object.Instantiate(h, target.transform.position, Quaternion.Euler(0f, 0f, 0f))).ToList();
		Run(1);
		placed.ForEach(UnityEngine.Object.Destroy);
	}

	/// <summary>
	/// Slashes at a target until its life drops: zakuro, kept alive, stands beside it facing +z and
	/// slashes (heavy: dash, then the dash slash).
	/// </summary>
	public void Strike(GameObject target, Func<float> life, bool heavy = false)
	{
		immortal = true;
		for (int tries = 0; ; tries++)
		{
			Assert.True(tries < 30, "no hit on " + target.name);
			Until(() => zakuro.patan == 110, 200);
			Run(7);
			float before = life();
			player.position = target.transform.position + new Vector3(0f, 0f, -2f);
			zakuro.kaku = 0f;
			if (heavy)
			{
				Press("x");
				Run(1);
			}
			Press("z");
			for (int i = 0; i < 25; i++)
			{
				if (life() < before) return;
				Run(1);
			}
		}
	}
}
