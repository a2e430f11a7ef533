// The scene that Unity's editor would hold for the game, built in code on the stand-in engine: the
// objects that the scripts find by name, the prefabs that they instantiate, and the inspector
// fields. Art is blank: each clip, mesh, texture and sprite is an empty object named after its
// field. The start and the tests both build it here.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Make registers live scene objects by name for Named and Script to look up; Prefab marks objects
/// as out of the scene, so Player only updates, finds or collides with their Instantiate copies.
/// </summary>
public class Scene
{
	/// <summary>
	/// Each name becomes a root object with a SpriteRenderer. Describe lists one only while it is
	/// enabled with alpha above 0.
	/// </summary>
	static readonly string[] uiNames =
	{
		"title", "tit_b", "kuro", "jouge", "skip", "start", "sousa", "ui_a04batu", "owari", "kiri", "go",
		"konte", "maru_a", "maru_b", "ed01", "lifewaku", "life", "huku_a", "huku_b", "huku_c", "ed_a",
		"ed_b", "ed_c", "urawaza", "rogo", "suu1", "suu2", "suu3", "be_a", "be_b", "be_c", "be_d",
	};

	public readonly GameObject mein, zakuro, kamera, bgm;
	public readonly List<GameObject> ui = new List<GameObject>();
	/// <summary>
	/// These are prefabs, so GameObject.Find never returns them; bossDsc and kamerasc are handed
	/// them directly.
	/// </summary>
	public readonly GameObject tekiA, bossA, bossB, bossC, bossD, mukadeX;
	readonly GameObject siniefe, kiriefe, tiefe, tameefe;
	/// <summary>
	/// Keyed by object name; a later Make with the same name replaces the entry. Named throws
	/// KeyNotFoundException for a name that was never registered.
	/// </summary>
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	public Scene()
	{
		// Must come before any new GameObject, since the constructor adds to Player.all. Without
		// it, objects from an earlier Scene would stay in the frame loop, and the random seed
		// would differ.
		Player.Reset();
		Material day = new Material { name = "day" }, dusk = new Material { name = "dusk" };
		// The effects come before the prefabs that reference them, and several prefabs share one
		// copy.
		siniefe = Effect("siniefe");
		kiriefe = Effect("kiriefe");
		tiefe = Prefab("tiefe");
		tameefe = Effect("tameefe");

		foreach (string n in uiNames)
		{
			GameObject g = Make(n);
			// Only title, rogo and kuro start enabled. Kuro's alpha is set to 0 below, so the
			// first frame shows title and rogo.
			g.AddComponent<SpriteRenderer>().enabled = n == "title" || n == "rogo" || n == "kuro";
			ui.Add(g);
		}
		Named("kuro").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		Named("life").transform.localScale = new Vector3(1000f, 100f, 1f);
		// An alias, so a script field named batu is filled with the ui_a04batu object.
		named["batu"] = Named("ui_a04batu");

		mein = Make("mein");
		zakuro = Make("zakuro", "Player");
		kamera = Make("kamera");
		bgm = Make("bgm");
		// Registered only so that a script field of the same name can be filled.
		Make("jimen").AddComponent<MeshRenderer>();
		Make("yuki").AddComponent<ParticleSystem>().enableEmission = false;

		// Order matters: mukadeX must exist before BossD takes it, and bossA to bossC before
		// kamerasc gets them.
		tekiA = TekiA();
		mukadeX = Mukade();
		bossA = BossA();
		bossB = BossB();
		bossC = BossC();
		bossD = BossD(day, dusk);

		// Script runs while mein and every UI object is already registered, so meinsc's same-named
		// GameObject fields are filled. The assignments after it overwrite anything Script filled.
		meinsc m = Script<meinsc>(mein);
		mein.AddComponent<AudioSource>();
		m.setuko = Prefab("setuko");
		Script<setusc>(m.setuko);
		m.setuko.AddComponent<Animator>();
		m.tekiA = tekiA;
		m.bossD = bossD;
		m.m1 = day;
		m.m2 = dusk;
		// Named "0" to "9", so Describe shows a digit as, for example, suu1=7.
		Sprite[] digits = new Sprite[10];
		for (int i = 0; i < 10; i++) digits[i] = new Sprite { name = i.ToString() };
		(m.s0, m.s1, m.s2, m.s3, m.s4) = (digits[0], digits[1], digits[2], digits[3], digits[4]);
		(m.s5, m.s6, m.s7, m.s8, m.s9) = (digits[5], digits[6], digits[7], digits[8], digits[9]);

		zakurosc z = Script<zakurosc>(zakuro);
		zakuro.AddComponent<AudioSource>();
		zakuro.AddComponent<Animator>();
		// A box of size 1.5 reaches 0.75 at unit scale, so it meets a 0.5 sphere closer than 1.25.
		zakuro.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1.5f);
		z.zakuro_cube = Make("zakuro_cube", zakuro);
		z.zakuro_cube.AddComponent<SkinnedMeshRenderer>();
		z.dameefe = Make("dameefe", zakuro);
		z.dameefe.AddComponent<ParticleSystem>();
		z.ken_hana = Make("ken_hana", zakuro);
		z.ken_hana.AddComponent<ParticleSystem>();
		z.lifebaa = Named("life");
		z.gekiA = Hit("kengekiA", "jikikena", 0.5f);
		z.gekiB = Hit("kengekiB", "jikikenb", 0.6f);
		z.gekiC = Hit("kengekiC", "jikikena", 2f);
		z.gekiK = Hit("kengekiK", "jikikeri", 1.5f);
		z.gekiK.AddComponent<ParticleSystem>();
		z.gekiMARU = Hit("kengekiMARU", "jikikenb", 3f);
		z.dassyu = Prefab("dassyu_a");
		z.dassyu.AddComponent<SpriteRenderer>();
		z.syuri = Prefab("syuri", "jikikenb");
		Script<syurisc>(z.syuri);
		z.syuri.AddComponent<ParticleSystem>().enableEmission = false;
		// Disabled colliders are left out of Player's overlap pass until a script enables them.
		z.syuri.AddComponent<SphereCollider>().enabled = false;

		kamerasc k = Script<kamerasc>(kamera);
		kamera.AddComponent<AudioSource>();
		kamera.AddComponent<Camera>();
		kamera.AddComponent<Bloom>().enabled = false;
		kamera.AddComponent<Light>();
		k.bossA = bossA;
		k.bossB = bossB;
		k.bossC = bossC;

		Script<bgmsc>(bgm);
		// Describe reads the sources in this order: the first playing is track 1 and the second
		// track 2.
		foreach (string track in new[] { "bgm1", "bgm2" })
		{
			AudioSource a = bgm.AddComponent<AudioSource>();
			a.clip = new AudioClip { name = track };
			a.volume = 0.6f;
		}
	}

	/// <summary>The practice target, placed in a scene of its own making.</summary>
	public GameObject PlaceTarget(Vector3 at)
	{
		// Make leaves it live, so its Awake and Start run in the next Frame. A box of size 2
		// reaches 1.
		GameObject g = Make("a_tesuto");
		g.AddComponent<a_tesuto>();
		g.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		g.transform.position = at;
		return g;
	}

	/// <summary>The centipede spawner body, placed in a scene of its own making.</summary>
	public GameObject PlaceMukade(Vector3 at)
	{
		// The script is added after Make, so this object is in named and its GameObject fields can
		// be filled by name.
		GameObject g = Make("mukade", "mukade");
		mukadesc s = Script<mukadesc>(g);
		g.AddComponent<AudioSource>();
		g.AddComponent<SphereCollider>().radius = 1f;
		g.AddComponent<ParticleSystem>();
		s.mukadeX = mukadeX;
		s.siniefe = siniefe;
		s.kiriefe = kiriefe;
		// It names itself "ban" + ban as the segments do, so its ban stays clear of the chain's 0 to 7.
		s.ban = 100;
		g.transform.position = at;
		return g;
	}

	public GameObject Named(string name) => named[name];

	GameObject TekiA()
	{
		// Body gets false because the mesh child here is tekiA_cube, not cube; Body then returns
		// null.
		GameObject g = Prefab("tekiA", "teki");
		tekiAsc s = Script<tekiAsc>(g);
		Body(g, 3f, false);
		s.tekiA_cube = Make("tekiA_cube", g);
		s.tekiA_cube.AddComponent<SkinnedMeshRenderer>();
		s.ken_A = Hit("ken_A", "tekiken", 0.4f);
		s.onigiri = Prefab("onigiri");
		Script<onigirisc>(s.onigiri);
		s.onigiri.AddComponent<AudioSource>();
		s.onigiri.AddComponent<MeshRenderer>();
		s.onigiri.AddComponent<ParticleSystem>();
		s.onigiri.AddComponent<Light>().enabled = false;
		s.kiriefe = kiriefe;
		s.tiefe = tiefe;
		return g;
	}

	GameObject BossA()
	{
		GameObject g = Prefab("bossA");
		bossAsc s = Script<bossAsc>(g);
		s.cube = Body(g, 4f, true);
		s.ken_A = Hit("ken_bA", "tekikenb", 0.4f);
		s.tameefe = tameefe;
		s.baku = Hit("bossAbaku", "tekikenb", 0.5f);
		// The chain adds the ParticleSystem to the baku object itself.
		Script<bossAbakusc>(s.baku).gameObject.AddComponent<ParticleSystem>();
		s.tama = Hit("bossAtama", "tekikenb", 2f);
		Script<bossAtamasc>(s.tama);
		(s.kiriefe, s.tiefe, s.siniefe) = (kiriefe, tiefe, siniefe);
		return g;
	}

	GameObject BossB()
	{
		GameObject g = Prefab("bossB");
		bossBsc s = Script<bossBsc>(g);
		s.cube = Body(g, 4f, true);
		s.ken_A = Hit("ken_bB", "tekikenb", 0.4f);
		s.tameefe = tameefe;
		s.tatumaki = Hit("bossBtatumaki", "tekikenb", 1.5f);
		Script<bossBtatumakisc>(s.tatumaki).gameObject.AddComponent<ParticleSystem>();
		s.uzu = Hit("bossBuzu", "tekikenb", 3f);
		s.uzu.AddComponent<ParticleSystem>();
		(s.kiriefe, s.tiefe, s.siniefe) = (kiriefe, tiefe, siniefe);
		return g;
	}

	GameObject BossC()
	{
		GameObject g = Prefab("bossC");
		bossCsc s = Script<bossCsc>(g);
		s.cube = Body(g, 4f, true);
		s.tage = Make("tage", g);
		s.tage.AddComponent<SpriteRenderer>();
		s.tage.AddComponent<ParticleSystem>();
		s.ken_A = Prefab("bossCkenA", "tekikenb");
		Script<bossCken>(s.ken_A);
		s.ken_A.AddComponent<SpriteRenderer>();
		// A box of size 0.25 reaches only 0.125.
		s.ken_A.AddComponent<BoxCollider>().size = new Vector3(0.25f, 0.25f, 0.25f);
		s.ken_B = Hit("bossCkenB", "tekikenb", 0.7f);
		Script<bossCken>(s.ken_B);
		s.tameefe = tameefe;
		(s.kiriefe, s.tiefe, s.siniefe) = (kiriefe, tiefe, siniefe);
		return g;
	}

	GameObject BossD(Material day, Material dusk)
	{
		GameObject g = Prefab("bossD");
		bossDsc s = Script<bossDsc>(g);
		s.cube = Body(g, 4f, true);
		s.cube.AddComponent<ParticleSystem>();
		s.enn = Make("enn", g);
		s.enn.AddComponent<SpriteRenderer>().enabled = false;
		// This reuses the name ken_A. Prefab registers nothing in named, so it does not clash with
		// tekiA's hit.
		s.ken_A = Hit("ken_A", "tekikenb", 0.4f);
		s.tameefe = tameefe;
		s.mukade = mukadeX;
		s.gun = Hit("gun", "tekikenb", 2f);
		Script<gunsc>(s.gun);
		s.gun.AddComponent<ParticleSystem>().enableEmission = false;
		s.m1 = day;
		s.m2 = dusk;
		(s.kiriefe, s.tiefe, s.siniefe) = (kiriefe, tiefe, Effect("bossXefe01"));
		return g;
	}

	/// <summary>One centipede segment; its mukadeX is itself, so each copy makes the next.</summary>
	GameObject Mukade()
	{
		GameObject g = Prefab("mukadeX", "mukade");
		mukadeXsc s = Script<mukadeXsc>(g);
		g.AddComponent<AudioSource>();
		SphereCollider c = g.AddComponent<SphereCollider>();
		c.radius = 1f;
		c.enabled = false;
		s.mukade_a = Make("mukade_a", g);
		s.mukade_b = Make("mukade_b", g);
		foreach (GameObject part in new[] { s.mukade_a, s.mukade_b })
		{
			part.AddComponent<MeshRenderer>().enabled = false;
			part.AddComponent<ParticleSystem>().enableEmission = false;
		}
		// Copy maps the original object to its copy, so in each copy this reference points at that
		// copy itself.
		s.mukadeX = g;
		s.siniefe = siniefe;
		s.kiriefe = kiriefe;
		return g;
	}

	/// <summary>What enemies and bosses share: sound, animation, a hit box, a hit burst and a mesh child.</summary>
	static GameObject Body(GameObject g, float size, bool cube)
	{
		g.AddComponent<AudioSource>();
		g.AddComponent<Animator>();
		// A box reaches half its largest scaled side, so size 3 reaches 1.5 and size 4 reaches 2.
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		g.AddComponent<ParticleSystem>();
		if (!cube) return null;
		GameObject c = Make("cube", g);
		c.AddComponent<SkinnedMeshRenderer>();
		return c;
	}

	/// <summary>An attack: a sprite with a sphere that hurts whatever reads its tag.</summary>
	static GameObject Hit(string name, string tag, float radius)
	{
		GameObject g = Prefab(name, tag);
		g.AddComponent<SpriteRenderer>();
		// The reach is the radius times the largest world scale, so 0.5 at unit scale reaches 0.5.
		g.AddComponent<SphereCollider>().radius = radius;
		return g;
	}

	static GameObject Effect(string name)
	{
		GameObject g = Prefab(name);
		g.AddComponent<ParticleSystem>();
		return g;
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// Not registered in named. Because live checks the root, its children are out of the scene
		// too.
		GameObject g = new GameObject(name) { tag = tag };
		Player.Prefab(g);
		return g;
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		// The parent setter keeps the world placement. The child is not in named, so Named cannot
		// reach it.
		g.transform.parent = parent.transform;
		return g;
	}

	GameObject Make(string name, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		named[name] = g;
		return g;
	}

	/// <summary>
	/// Adds a script and sets its inspector fields: every blank clip, mesh, texture and sprite, and
	/// every scene object that it names and does not look up itself.
	/// </summary>
	T Script<T>(GameObject g) where T : MonoBehaviour, new()
	{
		T s = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			// A value already set by an initializer is kept.
			if (f.GetValue(s) != null) continue;
			if (f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Mesh) || f.FieldType == typeof(Texture) || f.FieldType == typeof(Sprite))
			{
				Object art = (Object)System.Activator.CreateInstance(f.FieldType);
				art.name = f.Name;
				f.SetValue(s, art);
			}
			else if (f.FieldType == typeof(GameObject) && named.ContainsValue(g) && named.ContainsKey(f.Name))
			{
				f.SetValue(s, named[f.Name]);
			}
		}
		return s;
	}
}
