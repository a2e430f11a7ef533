/*
 * Runs a boss enemy as a frame-counted state machine. Update switches on patan; each case advances
 * shared timers such as ta, moves or turns the boss, spawns effects and sounds, and assigns the
 * next patan. The states cover an entrance, a close-range sword loop, a ring attack, two later
 * phases (keitai 10 and keitai 100) with shooting and a scripted cutscene, and a death sequence
 * that hands control to the meinsc object. OnTriggerStay lowers life, raises a per-tag hit flag
 * and forces patan 80, and case 85 then picks the next phase from life and keitai. Throughout, the
 * boss writes into the camera, player, companion and BGM scripts that Start finds by name.
 */
using UnityEngine;
public class bossDsc : MonoBehaviour
{
	//SEパターン
	public AudioClip ken_a;//斬る風きり
	public AudioClip dame;//ダメージ
	public AudioClip sini;//死亡い
	public AudioClip sini_b;//死亡お
	public AudioClip taore;//倒れる
	public AudioClip tame;//忠告止まれ
	public AudioClip hiA;//光線ビーム
	public AudioClip hiB;//光線

	/// <summary>
	/// Every sound goes through this one source. Pitch is set just before each PlayOneShot and
	/// stays at that value until the next sound sets it again.
	/// </summary>
	private AudioSource audioSource;

	//そのた
	public int keitai = 1;//形態
	public GameObject kamera;//カメラ
	public Material m1;//朝Material
	public Material m2;//黄昏Material
	public GameObject jimen;//地面

	/// <summary>
	/// Most states count it up each frame and reset it to 0 when they hand over, so a new state
	/// starts from 0. OnTriggerStay also zeroes it on a hit.
	/// </summary>
	int ta;//汎用タイマー
	/// <summary>
	/// Counts frames in case 65's firing sub-state, and only advances while patanp is 0. It is
	/// cleared when case 66 finishes.
	/// </summary>
	int tb;//汎用タイマー２
	/// <summary>
	/// Counts the six-frame recovery, patanp 10, in cases 55 and 65.
	/// </summary>
	int tx;
	/// <summary>
	/// Drives the death timeline in case 1000. Case 900 starts it at 150, past that timeline's
	/// earlier events.
	/// </summary>
	int td;//死亡タイマー
	/// <summary>
	/// Set from outside this class. Once it is 1 or more, the end of Update pushes the boss back,
	/// away from zakuro, for about 10 frames and then clears it.
	/// </summary>
	public int ts;//ゼクロの攻撃で動く系

	//パターン攻撃
	public int patan;//パターン
	/// <summary>
	/// Sub-state inside cases 55 and 65: 0 counts toward the next shot, and 10 is a short recovery
	/// timed by tx.
	/// </summary>
	public int patanp;//パターン攻撃の中のパターン
	/// <summary>
	/// Read in case 15, which waits for 4 or more, and in case 45, where 1 or more ends the ring
	/// attack. It is public, and nothing in this class raises it.
	/// </summary>
	public int taosi;//やつ倒した

	/// <summary>
	/// Starts at 300, so the first hit leaves it at 800 or below and case 85 sends the boss into
	/// the ring attack. Cases 85 and 60 later overwrite it.
	/// </summary>
	public float life = 300f;//やつライフ
	public bool kou = true;//こうげき
	float speed = 0.4f;//やつの動く速度
	float rolly;//Y軸のどうちょう
	public GameObject mein;//メイン系全部＝元気玉
	public GameObject zakuro;//ゼクロ
	public GameObject cube;//キューブ
	public GameObject enn;//えん
	public GameObject setu;//セツ子
	public GameObject bgm;//BGM
	public GameObject batu;//ばつ
	/// <summary>
	/// A planar (x, z) distance, always measured from mypos taken at the start of the frame, so it
	/// ignores any step already made that frame.
	/// </summary>
	float kyori;//きょり

	/// <summary>
	/// Heading in degrees for straight moves that don't track zakuro: toward the origin in case 41,
	/// and along the direction from zakuro toward the origin in case 46.
	/// </summary>
	float kaku;
	/// <summary>
	/// Heading from the boss to zakuro, used by the ts push at the end of Update.
	/// </summary>
	float kakus;
	/// <summary>
	/// Reused by several states. Cases 41 and 46 subtract it from 0.4 to slow a move, and case 65
	/// adds it to a divisor. Each of those cases resets it at its own exit.
	/// </summary>
	float kasoku;
	/// <summary>
	/// kaiten, mmx and mmz are used only in case 65, to find the point the boss drifts toward.
	/// </summary>
	float kaiten;
	float mmx;
	float mmz;

	//技
	public GameObject ken_A;//斬るエフェクト
	/// <summary>
	/// Holds the latest spawned child effect that a later frame destroys. Each spawner overwrites
	/// it by finding the new child through its clone name.
	/// </summary>
	public GameObject gekiZ;//とりあえずDestroy用
	public GameObject tameefe;//溜めていんべー

	public GameObject mukade;//気円斬
	public GameObject mukadeX;//激爆光

	public GameObject gun;//魔弾のパクリ

	//10％ダメージ以上用
	int tda;
	/// <summary>
	/// tda, tdb and tdk each mark one kind of hit. OnTriggerStay sets one to 1, which blocks
	/// another hit of that kind and starts that kind's knockback count in case 85. All three are
	/// cleared together when any knockback ends.
	/// </summary>
	int tdb;
	/// <summary>
	/// Also decides the death path in case 80, and counts the slide in case 900.
	/// </summary>
	public int tdk;
	/// <summary>
	/// Push heading for cases 85 and 900, copied from zakuro's kaku or computed toward zakuro.
	/// </summary>
	float kakua;
	public GameObject kiriefe;//死切れん
	public GameObject tiefe;//死しいん
	public GameObject siniefe;//死んいん

	public Transform tra;
	Animator ani;

	// Use this for initialization
	void Start()
	{
		// Each Find returns null when no active object has that name, and later GetComponent calls
		// on that field would then throw. So these objects, including the setuko clone, must
		// already exist when Start runs.
		audioSource = gameObject.GetComponent<AudioSource>();//Seのために必要
		mein = GameObject.Find("mein");//ゆるキャラ
		zakuro = GameObject.Find("zakuro");//ゼクロさん
		setu = GameObject.Find("setuko(Clone)");//セツ子さん
		kamera = GameObject.Find("kamera");//カメラいち
		jimen = GameObject.Find("jimen");
		batu = GameObject.Find("ui_a04batu");
		bgm = GameObject.Find("bgm");
		tra = GetComponent<Transform>();//自分の情報データを取得
		ani = GetComponent<Animator>();//アニメ
	}

	// Update is called once per frame
	void Update()
	{
		// zakuropos is read once per frame, before any movement, so states that move twice in a
		// frame aim both steps at the same target.
		Vector3 mypos = transform.position;
		Vector3 zakuropos = zakuro.transform.position;

		// Each patan value is one step of the boss's behaviour, run once per frame until it
		// assigns a new patan. Values 10 and 20 do nothing. Values below 20 also ignore hits,
		// because OnTriggerStay requires patan >= 20.
		switch (patan)
		{
			//逃げて来る
			case 30:
				//向きを変える
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//ゼクロに近づく
				kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z, 2) + Mathf.Pow(zakuropos.x - mypos.x, 2));
				// This first step moves half of speed on x and full speed on z, so it is not along
				// the straight line to zakuro. At heading 90°, for example, x gains 0.2 and z
				// gains nothing.
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * ((speed) / 2), 0, Mathf.Cos(rolly * Mathf.PI / 180) * speed);

				//向きを変える
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//ゼクロに近づく
				kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z, 2) + Mathf.Pow(zakuropos.x - mypos.x, 2));
				// Rotation and distance are recomputed from the same frame-start positions, so
				// they match the first result. The extra quarter-speed step is taken only while
				// farther than 2.5.
				if (kyori > 2.5f)
				{
					tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * (speed / 4), 0, Mathf.Cos(rolly * Mathf.PI / 180) * (speed / 4));
				}

				// ta is not reset when zakuro leaves the range, so the six frames within 4.0
				// needed to pass ta > 5 need not be consecutive.
				if (kyori <= 4.0f) { ta++; }

				if (ta > 5)
				{
					ta = 0;
					ani.SetInteger("ani", 40);//けん
					patan = 33;
				}
				break;
			case 33:
				ta++;
				if (ta > 15)
				{
					ta = 0;
					ani.SetInteger("ani", 45);//キレるでー
					patan = 35;
				}
				break;
			case 35:
				ta++;
				if (ta > 40)
				{
					ta = 0;
					ani.SetInteger("ani", 20);//隙
					patan = 30;
				}
				// The slash effect is spawned at ta 5 and destroyed at ta 15, so it lasts ten
				// frames; gekiZ keeps the reference between them.
				if (ta == 5)
				{
					audioSource.pitch = 0.8f;
					audioSource.PlayOneShot(ken_a);

					GameObject kenE = (GameObject)Instantiate(ken_A, transform.position, transform.rotation);
					//ゆるキャラの子にする
					kenE.transform.parent = transform;
					//自分の健の位置から発射する
					kenE.GetComponent<Transform>().localPosition = new Vector3(0.5f, 2.3f, 0.5f);
					//初期角度を自分と同じにする
					kenE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(70, -90, 288));
					//大きさ
					kenE.GetComponent<Transform>().localScale = new Vector3(12, 12, 12);
					gekiZ = gameObject.transform.FindChild("ken_A(Clone)").gameObject;
				}
				if (ta == 15)
				{
					Destroy(gekiZ.gameObject);
				}
				break;
			//気円斬
			case 40:
				ta = 0;
				ani.SetInteger("ani", 50);//パワータメ
				cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1, 1, 1, 1);
				// Fixed once here, so case 41 slides toward the world origin along one straight
				// line while still turning to face zakuro.
				kaku = Mathf.Atan2(0 - mypos.x, 0 - mypos.z) * Mathf.Rad2Deg;
				patan = 41;
				break;
			case 41:
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				tra.localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180) * (0.4f - kasoku), 0, Mathf.Cos(kaku * Mathf.PI / 180) * (0.4f - kasoku));

				ta++;
				if (ta == 2)
				{
					audioSource.pitch = 1.2f;
					audioSource.PlayOneShot(tame);

					GameObject tameE = (GameObject)Instantiate(tameefe, transform.position, transform.rotation);
					//ゆるキャラの子にする
					tameE.transform.parent = transform;
					//自分の健の位置から発射する
					tameE.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
					//初期角度を自分と同じにする
					tameE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
					gekiZ = gameObject.transform.FindChild("tameefe(Clone)").gameObject;
				}
				// From ta 41, kasoku grows 0.04 per frame. The move runs before ta++, so the step
				// on the frame ta reaches 42 is 0.36, and on the frame it reaches 51 it is about
				// 0, just before the reset.
				if (ta > 40)
				{
					kasoku += 0.04f;
				}
				if (ta > 50)
				{
					ta = 0;
					kasoku = 0;
					patan = 42;
				}
				break;
			case 42:
				ta++;
				// Twenty-five frames into this case, the charge effect is removed and the ring
				// attack fires. The break inside each keitai branch leaves the switch at once.
				if (ta == 25)
				{
					Destroy(gekiZ.gameObject);

					audioSource.pitch = 1.0f;
					audioSource.PlayOneShot(hiA);

					ani.SetInteger("ani", 55);
					kamera.GetComponent<kamerasc>().yurasi = true;
					kamera.GetComponent<kamerasc>().patanb = 10;

					// All three branches spawn the same object under mein with ban 0, so keitai 1,
					// 2, and 3 or more behave alike here.
					if (keitai == 1)
					{
						//小
						GameObject mukadeE = (GameObject)Instantiate(mukade, transform.position, transform.rotation);
						mukadeE.transform.parent = mein.transform;
						mukadeE.GetComponent<mukadeXsc>().ban = 0;//攻撃方法識別

						ta = 0;
						patan = 43;

						break;
					}
					else if (keitai == 2)
					{
						//中
						GameObject mukadeE = (GameObject)Instantiate(mukade, transform.position, transform.rotation);
						mukadeE.transform.parent = mein.transform;
						mukadeE.GetComponent<mukadeXsc>().ban = 0;

						ta = 0;
						patan = 43;

						break;
					}
					else if (keitai >= 3)
					{
						//大
						GameObject mukadeE = (GameObject)Instantiate(mukade, transform.position, transform.rotation);
						mukadeE.transform.parent = mein.transform;
						mukadeE.GetComponent<mukadeXsc>().ban = 0;

						ta = 0;
						patan = 43;

						break;
					}
				}
				break;
			case 43:
				ta++;
				if (ta > 75)
				{
					ta = 0;
					kamera.GetComponent<kamerasc>().patan = 10;
					patan = 44;
				}
				break;
			case 44:
				ta++;
				if (ta > 5)
				{
					ta = 0;
					kasoku = 0;
					// The enn sprite stays visible and spins in cases 45 and 46 until taosi ends
					// the attack.
					enn.GetComponent<SpriteRenderer>().enabled = true;
					ani.SetInteger("ani", 0);
					patan = 45;
				}
				break;
			case 45:
				//向きを変える
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//ゼクロに近づく
				kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z, 2) + Mathf.Pow(zakuropos.x - mypos.x, 2));
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * 0.05f, 0, Mathf.Cos(rolly * Mathf.PI / 180) * 0.05f);
				enn.transform.Rotate(0.0f, 0.0f, 8.0f);

				// Once within 10, case 46 moves the boss along the direction from zakuro toward
				// the origin.
				if (kyori < 10.0f)
				{
					kaku = Mathf.Atan2(0 - zakuropos.x, 0 - zakuropos.z) * Mathf.Rad2Deg;
					patan = 46;
				}

				// Tested after the distance check, so when taosi is set it overrides a switch to
				// 46 in the same frame. keitai++ counts finished ring attacks; once it passes 3,
				// case 85 stops sending the boss here. The collider, off since the hit in case 80,
				// comes back on only at this point.
				if (taosi >= 1)
				{
					taosi = 0;
					keitai++;

					kamera.GetComponent<kamerasc>().patan = 25;
					enn.GetComponent<SpriteRenderer>().enabled = false;
					GetComponent<BoxCollider>().enabled = true;
					ani.SetInteger("ani", 20);
					patan = 30;
				 	
				}
				break;
			//魔法弾みたいな＠ゼクロから離れるver
			//弾打つ
			case 46:
				enn.transform.Rotate(0.0f, 0.0f, 8.0f);
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				// kasoku rises 0.01 per frame, so the step falls from 0.4 on the first frame to
				// about 0 on the 41st, when ta passes 40 and the boss returns to case 45.
				tra.localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180) * (0.4f - kasoku), 0, Mathf.Cos(kaku * Mathf.PI / 180) * (0.4f - kasoku));
				ta++;
				kasoku += 0.01f;

				if (ta > 40)
				{
					ta = 0;
					kasoku = 0;
					patan = 45;
				}
				break;

			case 50:
				// Life above 680 selects the keitai 10 phase; 680 or below selects keitai 100. The
				// keitai <= 9 and <= 99 tests catch the first arrival in each phase, which acts at
				// once; later arrivals wait 21 or 41 frames.
				if (life > 680)
				{
					//追跡いち
					if (keitai <= 9)
					{
						keitai = 10;
						ta = 0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2, 2, 2, 1);
						GetComponent<BoxCollider>().enabled = false;
						ani.SetInteger("ani", 20);
						// zakuro's x side picks one of two fixed spots: x > 0 sends the boss to
						// (-8, 0), otherwise it goes to (9, 18) in x and z.
						if (zakuropos.x > 0)
						{
							patan = 51;
						}
						else
						{
							patan = 52;
						}
						break;
					}
					else
					{
						ta++;
						if (ta > 20)
						{
							ta = 0;
							cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2, 2, 2, 1);
							GetComponent<BoxCollider>().enabled = false;
							ani.SetInteger("ani", 20);
							if (zakuropos.x > 0)
							{
								patan = 51;
							}
							else
							{
								patan = 52;
							}
						}
					}
				}
				else
				{
					//追跡に
					if (keitai <= 99)
					{
						keitai = 100;
						ta = 0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2, 2, 2, 1);
						GetComponent<BoxCollider>().enabled = false;
						ani.SetInteger("ani", 0);

						// The cutscene in case 60 runs with the player's movement and attack
						// switched off.
						zakuro.GetComponent<zakurosc>().sousa = false;
						zakuro.GetComponent<zakurosc>().kougeki = false;

						patan = 60;
						break;
					}
					else
					{
						// Later arrivals skip the cutscene and go to case 70 after 41 frames.
						ta++;
						if (ta > 40)
						{
							ta = 0;
							cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2, 2, 2, 1);
							GetComponent<BoxCollider>().enabled = false;
							ani.SetInteger("ani", 20);
							patan = 70;
						}
					}
				}
				break;
			//追跡
			case 51:
				//向きを変える
				rolly = Mathf.Atan2(-8 - mypos.x, 0 - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//ゼクロに近づく
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * speed, 0, Mathf.Cos(rolly * Mathf.PI / 180) * speed);
				kyori = Mathf.Sqrt(Mathf.Pow(-8 - mypos.x, 2) + Mathf.Pow(0 - mypos.z, 2));

				if (kyori < 1)
				{
					ta = 0;
					ani.SetInteger("ani", 60);
					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1, 1, 1, 1);
					GetComponent<BoxCollider>().enabled = true;
					// At the spot the collider comes back on, and case 55 holds the boss there
					// facing zakuro.
					patan = 55;
				}
				break;
			case 52:
				//向きを変える
				rolly = Mathf.Atan2(9 - mypos.x, 18 - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//ゼクロに近づく
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * speed, 0, Mathf.Cos(rolly * Mathf.PI / 180) * speed);
				kyori = Mathf.Sqrt(Mathf.Pow(9 - mypos.x, 2) + Mathf.Pow(18 - mypos.z, 2));

				if (kyori < 1)
				{
					ta = 0;
					ani.SetInteger("ani", 60);
					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1, 1, 1, 1);
					GetComponent<BoxCollider>().enabled = true;
					patan = 55;
				}
				break;
			case 55:
				//向きを変える
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//攻撃
				switch (patanp)
				{
					// Nothing in case 55 changes patan. It repeats 41 frames of ta, a shot, then 6
					// frames of tx, until OnTriggerStay forces 80.
					case 0:
						ta++;
						if (ta > 40)
						{
							ta = 0;

							audioSource.pitch = 1.0f;
							audioSource.PlayOneShot(hiB);

							ani.SetInteger("ani", 65);
							GameObject gunE = (GameObject)Instantiate(gun, transform.position + new Vector3(0, 2.2f, 0), transform.rotation);
							// The bullet is given the boss's current facing in degrees.
							gunE.GetComponent<gunsc>().kakuT = rolly;
							patanp = 10;
						}
						break;
					case 10:
						tx++;
						if (tx > 5)
						{
							tx = 0;
							ani.SetInteger("ani", 60);
							patanp = 0;
						}
						break;
				}
				break;
			//ゲンやパワー溜めてスカウター通してパワー溜めて青いビームうつよ
			case 60:
				// A scripted sequence keyed to exact ta values. Each if fires on a single frame,
				// so event order depends only on these numbers.
				ta++;
				if (ta == 15)
				{
					audioSource.pitch = 0.6f;
					audioSource.PlayOneShot(tame);
					cube.GetComponent<ParticleSystem>().enableEmission = true;
				}
				if (ta == 40)
				{
					cube.GetComponent<ParticleSystem>().enableEmission = false;
					cube.GetComponent<SkinnedMeshRenderer>().enabled = false;
				}
				//キレルお
				if (ta == 60)
				{
					//移動、私気づいた事がある。こいつ攻撃して来る時に移動してんねん
					tra.localPosition = new Vector3(1.5f, 5, 33.5f);
					tra.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
				}
				if (ta == 100)
				{
					// ze-kusi-ji-ni双剣抜く
					kamera.GetComponent<kamerasc>().patan = 50;
					tra.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
					zakuro.GetComponent<Animator>().SetBool("anihasiri", false);
				}
				//109さん
				if (ta == 130)
				{
					cube.GetComponent<ParticleSystem>().enableEmission = true;
				}
				if (ta == 150)
				{
					//ゼクロ斬っちゃいます
					cube.GetComponent<ParticleSystem>().enableEmission = false;
					cube.GetComponent<SkinnedMeshRenderer>().enabled = true;
					// Jumps ta from 150 to 190, so frames 151 to 189 never occur and the event at
					// 220 comes 30 frames later.
					ta = 190;
				}
				if (ta == 220)
				{
					audioSource.pitch = 0.6f;
					audioSource.PlayOneShot(tame);
					cube.GetComponent<ParticleSystem>().enableEmission = true;
				}
				//發了
				if (ta == 250)
				{
					cube.GetComponent<ParticleSystem>().enableEmission = false;
					cube.GetComponent<SkinnedMeshRenderer>().enabled = false;
					tra.localPosition = new Vector3(0, 0, 0);
					setu.GetComponent<setusc>().transform.localPosition = new Vector3(0, 0, 0);
					setu.transform.parent = transform;
					ani.SetInteger("ani", 1);
				}
				//ならすわよすかしちゃん
				if (ta == 260)
				{
					ani.SetInteger("ani", 1);
					cube.GetComponent<SkinnedMeshRenderer>().enabled = true;
					tra.localPosition = new Vector3(4, 0, 0);
					tra.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
					setu.GetComponent<Animator>().SetInteger("ani", 1);
					zakuro.GetComponent<Transform>().localPosition = new Vector3(-4, 0, 0);

					kamera.GetComponent<kamerasc>().patan = 60;
				}
				//かかったなｗ
				if (ta == 290)
				{
					zakuro.GetComponent<Animator>().SetInteger("aniken", 500);//おわりよって
				}
				//リベンジ
				if (ta == 350)
				{
					ani.SetInteger("ani", 1);

					audioSource.pitch = 0.3f;
					audioSource.PlayOneShot(sini);
				}
				// Once ta passes 460, life is set to 50 for the final stretch, the player regains
				// control, and patanp and kasoku are cleared for case 65.
				if (ta > 460)
				{
					ta = 0;
					life = 50;
					zakuro.GetComponent<Animator>().SetInteger("aniken", 0);
					zakuro.GetComponent<zakurosc>().sousa = true;
					zakuro.GetComponent<zakurosc>().kaku = 90;
					batu.GetComponent<SpriteRenderer>().enabled = true;
					zakuro.GetComponent<zakurosc>().siten = true;
					kamera.GetComponent<kamerasc>().patan = 27;
					patanp = 0;
					kasoku = 0;//振動とかの速さで使ってる
					patan = 65;
				}
				break;
			// 後ろこ取られる
			case 65:
				rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				// Example: zakuro at (5, 0) gives kaiten atan2(-5, 0) = -90°, so the target is
				// (-10, 0), 10 units from the origin on the side facing away from zakuro.
				kaiten = Mathf.Atan2(0 - zakuropos.x, 0 - zakuropos.z) * Mathf.Rad2Deg;
				mmx = 10.0f * Mathf.Sin(Mathf.Deg2Rad * kaiten);
				mmz = 10.0f * Mathf.Cos(Mathf.Deg2Rad * kaiten);

				// Closes 1/(10 + kasoku) of the gap each frame: 10% before the first shot of a
				// cycle, then 5% once kasoku is 10, until tb restarts.
				tra.localPosition += new Vector3((mmx - mypos.x) / (10 + kasoku), 0, (mmz - mypos.z) / (10 + kasoku));
				ta++;
				switch (patanp)
				{
					case 0:
						tb++;
						//10回突く
						if (tb > 50 && tb % 7 == 0)
						{
							kasoku = 10;
							audioSource.pitch = 1.0f;
							audioSource.PlayOneShot(hiB);
							ani.SetInteger("ani", 2);
							GameObject gunE = (GameObject)Instantiate(gun, transform.position + new Vector3(0, 2.2f, 0), transform.rotation);
							gunE.GetComponent<gunsc>().kakuT = rolly;
							patanp = 10;
						}
						if (tb > 120)
						{
							kasoku = 0;//振動とかの速さで使ってる
							tb = 0;
						}

						break;
					case 10:
						tx++;
						if (tx > 5)
						{
							tx = 0;
							ani.SetInteger("ani", 1);
							patanp = 0;
						}
						break;
				}
				// ta counts in both sub-states, so this case ends on its 401st frame no matter how
				// many shots were fired.
				if (ta > 400)
				{
					//リベンジ
					ta = 0;
					audioSource.pitch = 0.9f;
					audioSource.PlayOneShot(sini);
					ani.SetInteger("ani", 3);
					setu.GetComponent<Animator>().SetInteger("ani", 3);

					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(3, 3, 3, 1);
					GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
					//ゆるキャラの子にする
					siniE.transform.parent = transform;
					//自分の健の位置から発射する
					siniE.GetComponent<Transform>().localPosition = new Vector3(0, 0.5f, 0);
					//初期角度を自分と同じにする
					siniE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
					gekiZ = gameObject.transform.FindChild("bossXefe01(Clone)").gameObject;
					kasoku = 0;
					patan = 66;
				}
				break;

			case 66:
				// A timed release: the effect is removed at ta 20, the player can attack again at
				// 70, and at 101 the boss goes to case 70 with its collider on.
				ta++;
				if (ta == 20)
				{ Destroy(gekiZ.gameObject); }
				if (ta == 70)
				{
					audioSource.pitch = 0.8f;
					audioSource.PlayOneShot(sini_b);

					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(2, 2, 2, 1);
					ani.SetInteger("ani", 4);
					setu.GetComponent<Animator>().SetInteger("ani", 4);
					zakuro.GetComponent<zakurosc>().kougeki = true;
					batu.GetComponent<SpriteRenderer>().enabled = false;
					setu.GetComponent<setusc>().patan = 20;
				}
				if (ta > 100)
				{
					tb = 0;
					ta = 0;
					ani.SetInteger("ani", 20);
					GetComponent<BoxCollider>().enabled = true;
					patan = 70;
				}
				break;
			//せや、死んどるやん
			case 70:
				// Walks toward setu at 0.2 per frame. Arrival needs the distance measured before
				// the step to be under 0.1.
				Vector3 setupos = setu.transform.position;

				//向きを変える
				rolly = Mathf.Atan2(setupos.x - mypos.x, setupos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

				//ゼクロに近づく
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * 0.2f, 0, Mathf.Cos(rolly * Mathf.PI / 180) * 0.2f);
				kyori = Mathf.Sqrt(Mathf.Pow(setupos.z - mypos.z, 2) + Mathf.Pow(setupos.x - mypos.x, 2));

				if (kyori < 0.1f)
				{
					GetComponent<BoxCollider>().enabled = false;
					tra.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
					zakuro.GetComponent<zakurosc>().kougeki = false;

					batu.GetComponent<SpriteRenderer>().enabled = true;

					// Parenting first and then zeroing the local position and rotation puts setu
					// at the boss's origin, so it moves with the boss through case 65.
					setu.transform.parent = transform;
					setu.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
					setu.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
					ani.SetInteger("ani", 1);
					setu.GetComponent<Animator>().SetInteger("ani", 1);
					patanp = 0;
					patan = 65;
				}
				break;
			case 80:
				// gekiZ may be unset or already destroyed; Unity's null comparison skips both.
				if (gekiZ != null) { Destroy(gekiZ.gameObject); }

				GetComponent<ParticleSystem>().Play();
				cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1.5f, 1, 1, 1);
				if (life <= 0)
				{
					//こいつ倒した処理
					mein.GetComponent<meinsc>().taosi++;

					bgm.GetComponent<bgmsc>().bgm = 0;	
					bgm.GetComponent<bgmsc>().narasu = true;
					ta = 0;
					td = 0;

					GetComponent<BoxCollider>().enabled = false;
					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1.8f, 1.6f, 1.5f, 1);

					GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
					siniE.transform.parent = transform;
					siniE.GetComponent<Transform>().localPosition = new Vector3(0, 0.5f, 0);
					siniE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, 0));

					//主人公の代理の背景
					RenderSettings.skybox = m1;
				   jimen.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0);

					// tdk is still 1 when a jikikeri hit ends the fight, so that hit leads to the
					// sliding finish in case 900. Any other killing hit goes straight to case
					// 1000.
					if (tdk >= 1)
					{
						//お終い
						audioSource.pitch = 1.0f;
						audioSource.PlayOneShot(sini_b);
						ani.SetInteger("ani", 110);
						kakua = zakuro.GetComponent<zakurosc>().kaku;
						patan = 900;
					}
					else
					{
						ani.SetInteger("ani", 100);//お終い

                        //切れんビーム
                        GameObject kiriE = (GameObject)Instantiate(kiriefe, transform.position, transform.rotation);
						kiriE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, mypos.y + 1.5f, mypos.z - 0.5f);
						kiriE.transform.parent = transform;

						// Example: rand 37.8 truncates to 37, which is odd, so katamuki stays 1
						// and the x angle is -60. An even value gives -120.
						float rand = Random.Range(0.0f, 180);
						kiriE.GetComponent<ParticleSystem>().startRotation = rand;

						audioSource.pitch = 1.0f;
						audioSource.PlayOneShot(sini);

						//しい～ん
						GameObject tiE = (GameObject)Instantiate(tiefe, transform.position, transform.rotation);
						tiE.transform.parent = transform;
						tiE.GetComponent<Transform>().localPosition = new Vector3(0, 4, 0);

						int katamuki = 1;
						if ((int)rand % 2 == 0) { katamuki = -1; }

						tiE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(-90 + (30 * katamuki), 90, -90));
						patan = 1000;
					}
				}
				else
				{
					audioSource.pitch = 1.5f;
					audioSource.PlayOneShot(dame);
					ani.SetInteger("ani", 30);
					// With the collider off, no further hit registers until case 85 or a later
					// state turns it back on.
					GetComponent<BoxCollider>().enabled = false;
					patan = 85;
				}
				break;
			case 85:
				// Only the branch whose flag the hit set advances. The pushes last 5 frames for
				// tda, 8 for tdb and 15 for tdk, and whichever ends first clears all three flags.
				if (tda >= 1)
				{
					tda++;
					kakua = zakuro.GetComponent<zakurosc>().kaku;
					// Moves along zakuro's own kaku angle, not along the line between the two.
					tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.4f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * 0.4f);
					if (tda > 5)
					{
						ani.SetInteger("ani", 20);
						tda = 0; tdb = 0; tdk = 0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1, 1, 1, 1);
						// Life above 800 returns to the sword loop. Otherwise keitai decides: up
						// to 3 resets life (keitai 1 gives 950, 2 gives 900, 3 gives 850) and
						// starts the ring attack with the collider still off. Above 3, keitai 100
						// goes to case 70 and any other value goes to case 50.
						if (life > 800)
						{
							GetComponent<BoxCollider>().enabled = true;
							patan = 30;
						}
						else
						{
							if (keitai <= 3)
							{
								life = 1000 - keitai * 50;
								patan = 40;
							}
							else
							{
								GetComponent<BoxCollider>().enabled = true;
								if (keitai == 100)
								{
									ani.SetInteger("ani", 20);
									patan = 70;
								}
								else
								{
									patan = 50;
								}
							}
						}
					}
				}
				// Same ending as the tda branch, with a push of 0.6 per frame straight away from
				// zakuro.
				if (tdb >= 1)
				{
					tdb++;
					kakua = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
					tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * -0.6f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * -0.6f);
					if (tdb > 8)
					{
						ani.SetInteger("ani", 20);
						tda = 0; tdb = 0; tdk = 0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1, 1, 1, 1);
						if (life > 800)
						{
							GetComponent<BoxCollider>().enabled = true;
							patan = 30;
						}
						else
						{
							if (keitai <= 3)
							{
								life = 1000 - keitai * 50;
								patan = 40;
							}
							else
							{
								GetComponent<BoxCollider>().enabled = true;
								if (keitai == 100)
								{
									ani.SetInteger("ani", 20);
									patan = 70;
								}
								else
								{
									patan = 50;
								}
							}
						}
					}
				}
				// Pushes 0.8 on x but 0.5 on z of zakuro's kaku angle, so the two parts differ.
				if (tdk >= 1)
				{
					tdk++;
					kakua = zakuro.GetComponent<zakurosc>().kaku;
					tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.8f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f);
					if (tdk > 15)
					{
						ani.SetInteger("ani", 20);
						tda = 0; tdb = 0; tdk = 0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1, 1, 1, 1);
						if (life > 800)
						{
							GetComponent<BoxCollider>().enabled = true;
							patan = 30;
						}
						else
						{
							if (keitai <= 3)
							{
								life = 1000 - keitai * 50;
								patan = 40;
							}
							else
							{
								GetComponent<BoxCollider>().enabled = true;
								if (keitai == 100)
								{
									ani.SetInteger("ani", 20);
									patan = 70;
								}
								else
								{
									patan = 50;
								}
							}
						}
					}
				}
				break;
			//倒し終りじまい
			case 900:
				// tdk continues from 1, the value the killing hit set, so the slide is 35 steps of
				// 0.5 along kakua, which case 80 fixed.
				tdk++;
				tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.5f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f);
				if (tdk > 35)
				{
					tdk = 0;
					// Starting td at 150 skips the effects at 15 and 30 and the fall sound at 90;
					// fading begins 11 frames later.
					td = 150;
					patan = 1000;
				}
				break;
			case 1000:
				td++;


				if (td == 15)
				{
					GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
					siniE.transform.parent = transform;
					siniE.GetComponent<Transform>().localPosition = new Vector3(0, 0.5f, 0);
					siniE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, 30));

				}
				if (td == 30)
				{
					GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
					siniE.transform.parent = transform;
					siniE.GetComponent<Transform>().localPosition = new Vector3(0, 0.5f, 0);
					siniE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, -30));
				}
				//倒れる
				if (td == 90)
				{
					audioSource.pitch = 1.0f;
					audioSource.PlayOneShot(taore);
				}

				//透明ピーカン
				if (td > 160)
				{
					// Each frame takes 0.03 from every colour channel. From the 1.8 red tint set
					// in case 80, red reaches zero after 60 frames.
					cube.GetComponent<SkinnedMeshRenderer>().material.color -= new Color(0.03f, 0.03f, 0.03f, 0);
				}

				//死亡確認時間
				if (td == 200)
				{
					zakuro.GetComponent<zakurosc>().sousa = false;
					zakuro.GetComponent<zakurosc>().kougeki = false;

					mein.GetComponent<meinsc>().dankai = 75;
				}
				//物をかえる
				if (td == 250)
				{
					// At td 250 the camera, player and companion are each put into their own patan
					// 1000, and mein's fields are set. The boss destroys itself 51 frames later.
					mein.GetComponent<meinsc>().sitai = 0;
					mein.GetComponent<meinsc>().con = 1;
					kamera.GetComponent<kamerasc>().patan = 1000;
					zakuro.GetComponent<zakurosc>().patan = 1000;
					setu.GetComponent<setusc>().patan = 1000;
					mein.GetComponent<meinsc>().dankai = 1000;
				}
				if (td > 300)
				{
					//死ぬ
					Destroy(gameObject);
				}
				break;
			case 10:
			case 20:
				break;
			case 0:
				// Entrance setup, run for one frame: the boss is placed at (0, 6, 33) with the m2
				// skybox, and the player's movement and attack are switched off.
				tra.localPosition = new Vector3(0, 6, 33);
				cube.GetComponent<ParticleSystem>().enableEmission = true;
				RenderSettings.skybox = m2;
				jimen.GetComponent<MeshRenderer>().material.color = new Color(0.7f, 0.7f, 0.7f, 0);

				zakuro.GetComponent<zakurosc>().sousa = false;
				zakuro.GetComponent<zakurosc>().kougeki = false;
				cube.GetComponent<SkinnedMeshRenderer>().enabled = true;
				patan = 2;
				break;
			case 2:
				ta++;
				if (ta > 10)
				{
					ta = 0;
					// Keeps zakuro's x but sets its y and z to 0.
					zakuro.GetComponent<Transform>().localPosition = new Vector3(zakuropos.x, 0, 0);
					kamera.GetComponent<kamerasc>().patan = 45;
					patan = 3;
				}
				break;
			case 3:
				ta++;
				if (ta == 20)
				{
					cube.GetComponent<ParticleSystem>().enableEmission = false;
				}

				// Waits for the camera script to report patan 10; here ta only times the particle
				// stop at 20.
				if (kamera.GetComponent<kamerasc>().patan == 10)
				{
					ta = 0;
					zakuro.GetComponent<zakurosc>().sousa = true;
					zakuro.GetComponent<zakurosc>().kougeki = true;
					ani.SetInteger("ani", 20);
					cube.GetComponent<SkinnedMeshRenderer>().enabled = false;
					patan = 15;
				}
				break;
			case 15:
				//召喚
				if (taosi >= 4)
				{
					ta++;
					if (ta > 40)
					{
						ta = 0;
						taosi = 0;
						tra.localPosition = new Vector3(0, 0, 25);
						kamera.GetComponent<kamerasc>().patan = 20;
						kamera.GetComponent<kamerasc>().boss = gameObject;
						zakuro.GetComponent<zakurosc>().boss = gameObject;
						cube.GetComponent<SkinnedMeshRenderer>().enabled = true;

						patan = 30;
					}
				}
				break;
		}
		if (ts >= 1)
		{
			//ゼクロに斬られた時にブレーキが
			ts++;
			kakus = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;

			//ゼクロから離れる
			tra.localPosition += new Vector3(Mathf.Sin(kakus * Mathf.PI / 180) * -0.3f, 0, Mathf.Cos(kakus * Mathf.PI / 180) * -0.2f);

			if (ts > 10)
			{
				ts = 0;
			}
		}
	}

	// 当った判定時
	void OnTriggerStay(Collider atari)
	{
		// OnTriggerStay fires every physics step while the colliders overlap, and the per-tag flag
		// stops one lasting contact from taking life each step. jikikena costs 10 and the other
		// two tags cost 30, and several tags can each land in the same call.
		if (atari.gameObject.tag == "jikikena" && tda == 0 && patan >= 20)
		{
			ta = 0;
			patan = 80;
			life -= 10;
			tda = 1;
		}
		if (atari.gameObject.tag == "jikikenb" && tdb == 0 && patan >= 20)
		{
			ta = 0;
			patan = 80;
			life -= 30;
			tdb = 1;
		}
		//突きの連打の時にぶつかった判定
		if (atari.gameObject.tag == "jikikeri" && tdk == 0 && patan >= 20)
		{
			ta = 0;
			patan = 80;
			life -= 30;
			tdk = 1;
		}
	}
}
