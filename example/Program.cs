// The start: does what Unity's player would. It builds the scene, runs one frame for each line of
// standard input (the keys held in that frame: z, x, v, up, down, left, right) and prints what the
// screen and the speakers would show in that frame. Its arguments name the parts that a scene
// holds and the game's flow never creates (a_tesuto, mukadesc), which it places as the editor would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly string[] keyNames = { "z", "x", "v", "up", "down", "left", "right" };

	public static void Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene scene = new Scene();
		// Null when no part is named, so the status line keeps its fields.
		List<GameObject> parts = null;
		bool mukade = false;
		foreach (string part in args)
		{
			if (part == "a_tesuto") (parts ??= new List<GameObject>()).Add(scene.PlaceTarget(new Vector3(0f, 0f, 4f)));
			else if (part == "mukadesc") { parts ??= new List<GameObject>(); mukade = true; }
			else Console.Error.WriteLine("unknown part '" + part + "' left out");
		}
		string line;
		for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
		{
			List<string> keys = new List<string>();
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				if (keyNames.Contains(word)) keys.Add(word);
				else Console.Error.WriteLine("frame " + frame + ": unknown key '" + word + "' left out");
			}
			Player.Frame(keys);
			// The spawner looks the final boss up when it starts, so it is placed once the boss is in the field.
			if (mukade && GameObject.Find("bossD(Clone)") != null)
			{
				parts.Add(scene.PlaceMukade(new Vector3(15f, -2f, -15f)));
				mukade = false;
			}
			Console.WriteLine(Describe(frame, scene, parts));
		}
	}

	static string Describe(int frame, Scene scene, List<GameObject> parts)
	{
		meinsc m = scene.mein.GetComponent<meinsc>();
		zakurosc z = scene.zakuro.GetComponent<zakurosc>();
		Vector3 at = scene.zakuro.transform.position;
		List<string> shown = new List<string>();
		foreach (GameObject g in scene.ui)
		{
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			if (r.enabled && r.color.a > 0f) shown.Add(r.sprite == null ? g.name : g.name + "=" + r.sprite.name);
		}
		int enemies = 0;
		List<string> bosses = new List<string>();
		foreach (Transform child in scene.mein.transform)
		{
			if (child.GetComponent<tekiAsc>() != null) enemies++;
			bossAsc a = child.GetComponent<bossAsc>();
			bossBsc b = child.GetComponent<bossBsc>();
			bossCsc c = child.GetComponent<bossCsc>();
			bossDsc d = child.GetComponent<bossDsc>();
			if (a != null) bosses.Add(child.name + " " + a.patan + " " + a.life);
			if (b != null) bosses.Add(child.name + " " + b.patan + " " + b.life);
			if (c != null) bosses.Add(child.name + " " + c.patan + " " + c.life);
			if (d != null) bosses.Add(child.name + " " + d.patan + " " + d.life);
		}
		List<string> placed = new List<string>();
		foreach (GameObject g in parts ?? new List<GameObject>())
		{
			if (g == null) continue;
			a_tesuto t = g.GetComponent<a_tesuto>();
			int life = t != null ? t.life : g.GetComponent<mukadesc>().life;
			Vector3 p = g.transform.position;
			placed.Add((t != null ? "a_tesuto" : "mukadesc") + " life " + life + " x " + p.x.ToString("0.00") + " z " + p.z.ToString("0.00"));
		}
		AudioSource[] music = scene.bgm.GetComponents<AudioSource>();
		int track = music[0].isPlaying ? 1 : music[1].isPlaying ? 2 : 0;
		return "frame " + frame
			+ " | mein " + m.dankai + " patang " + m.patang + " con " + m.con + " taosi " + m.taosi
			+ " | ui " + (shown.Count == 0 ? "-" : string.Join(" ", shown))
			+ " | lifebar " + scene.Named("life").transform.localScale.x
			+ " | zakuro " + z.patan + " life " + z.life + " isyou " + z.isyou + " x " + at.x.ToString("0.00") + " z " + at.z.ToString("0.00")
			+ " | teki " + enemies
			+ " | boss " + (bosses.Count == 0 ? "-" : string.Join(", ", bosses))
			+ (parts == null ? "" : " | parts " + (placed.Count == 0 ? "-" : string.Join(", ", placed)))
			+ " | kamera " + scene.kamera.GetComponent<kamerasc>().patan
			+ " | bgm " + track
			+ " | sound " + (Player.played.Count == 0 ? "-" : string.Join(" ", Player.played));
	}
}
