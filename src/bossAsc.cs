/*
 * Runs a boss as a state machine keyed by patan, advancing one step per frame in Update.
 * OnTriggerStay turns a tagged hit into state 80, which starts a knockback (85) or, once life is
 * gone, a death sequence (900 or 1000). After a knockback the boss chases again (30) while life is
 * above 150. Otherwise it enters a rage cycle (200, 210, 300, 400, 410) that charges and fires
 * tama projectiles. The counters ta, th, td, tda, tdb and tdk time each state.
 */
using UnityEngine;

public class bossAsc : MonoBehaviour {

	public AudioClip ken_a;		//剣振り
	public AudioClip dame;		//ダメージ
	public AudioClip sini;		//死にかけボイス
	public AudioClip sini_b;	//最期の一矢・・・
	public AudioClip taore;		//完全にダウン
	public AudioClip tame;		//突撃のため
	public AudioClip hiA;		//矢を撃つ
	public AudioClip hiB;		//火の粉を出す

	AudioSource audioSource;	//効果音

	public GameObject kamera;
	int ta;
	int th;
	int td;
	public int ts;					//経過をはかる　ダメージ等とか
	/// <summary>
	/// Values handled are 0, 10, 30, 31, 33, 35, 80, 85, 200, 210, 300, 400, 410, 900 and 1000. Any
	/// other value makes Update do nothing.
	/// </summary>
	public int patan;
	
	public GameObject mein;
	public GameObject zakuro;
	public GameObject cube;

	float rolly;
	/// <summary>
	/// Stays 1 until the first rage entry sets it to 2, so case 200 replays the scream only after
	/// th passes 150.
	/// </summary>
	int keitai = 1;
	/// <summary>
	/// Chase step for state 30. It becomes 0.4 once the boss loses the player beyond distance 10 in
	/// state 31.
	/// </summary>
	float speed = 0.1f;

	float kyori;
	float kaku;				//敵の向いてる向き

	public GameObject ken_A;		//敵の剣
	public GameObject gekiZ;
	public GameObject tameefe;
	public GameObject baku;
	public GameObject tama;

	int tda;					//途中経過
	int tdb;
	public int tdk;
	float kakua;

	public GameObject kiriefe;		//断末魔エフェクト
	public GameObject tiefe;
	public GameObject siniefe;

	public bool kou = true;
	/// <summary>
	/// Hits take 10 or 30. After a knockback, a value above 150 sends the boss back to chasing and
	/// anything lower sends it into the rage cycle.
	/// </summary>
	public float life = 300;	//敵HP

	public Transform tra;
	Animator anime;

	// Use this for initialization
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();	////音効果
		mein = GameObject.Find("mein");
		zakuro = GameObject.Find("zakuro");
		kamera = GameObject.Find("kamera");
		tra = GetComponent<Transform>();
		anime = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 mypos = transform.position;
		Vector3 zakuropos = zakuro.transform.position;

		switch(patan){
		// Faces yaw 150 and registers itself with kamerasc and zakurosc. It then parks in state 1,
		// which no case handles, so nothing moves until patan is set to another value such as 10.
		case 0:							//ズームカメラ開始
			tra.localRotation =Quaternion.Euler (new Vector3(0f,150f,0f));
			kamera.GetComponent<kamerasc>().boss = gameObject;
			zakuro.GetComponent<zakurosc>().boss = gameObject;
			patan = 1;
			break;
		case 30:							//近づく
			// Atan2(dx, dz) gives a yaw in degrees with 0 along +z, so the boss faces zakuro. For
			// example, zakuro straight along +x gives 90.
			rolly = Mathf.Atan2 (zakuropos.x - mypos.x , zakuropos.z - mypos.z) * Mathf.Rad2Deg;
			tra.localRotation =Quaternion.Euler (new Vector3(0f,rolly,0f));
			// Distance on the ground plane only; y is ignored.
			kyori = Mathf.Sqrt (Mathf.Pow((zakuropos.z - mypos.z),2) + Mathf.Pow((zakuropos.x - mypos.x),2));
			if(kyori > 8){
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * (speed/2), 0f, Mathf.Cos(rolly * Mathf.PI / 180) * speed);
			}
			// At exactly 8 neither branch runs, so the boss holds still for that frame.
			if(kyori < 8){
				ta = 0;
				anime.SetInteger("ani", 10);
				patan = 31;
			}
			break;
		case 10:
			anime.SetInteger("ani", 10);	//モーション移る
			patan = 30;
			break;
		case 31:							//近づいて剣突き
			rolly = Mathf.Atan2 (zakuropos.x - mypos.x , zakuropos.z - mypos.z) * Mathf.Rad2Deg;
			tra.localRotation =Quaternion.Euler (new Vector3(0f,rolly,0f));
			kyori = Mathf.Sqrt (Mathf.Pow((zakuropos.z - mypos.z),2) + Mathf.Pow((zakuropos.x - mypos.x),2));
			if(kyori > 2.5){
				tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * (speed/4), 0f, Mathf.Cos(rolly * Mathf.PI / 180) * (speed/4));
			}
			// Frames within 4 need not be consecutive, because ta is not cleared when the boss
			// drifts out. The third such frame starts the wind-up, and the break skips the far
			// check below.
			if(kyori <= 4){
				ta++;
			}
			if(ta > 2){
				ta = 0;
				anime.SetInteger("ani", 40);
				patan = 33;
				break;
			}
			if(kyori > 10){
				ta = 0;
				speed = 0.4f;
				anime.SetInteger("ani", 20);	//モーション移る
				patan = 30;
			}
			break;
		case 33:							//止まり剣構え
			// The wind-up lasts 16 frames (ta 1 to 16) before the thrust animation.
			ta++;
			if(ta > 15){
				ta = 0;
				anime.SetInteger("ani", 45);
				patan = 35;
			}
			break;
		case 35:							//剣突き実行
			ta++;
			if(ta > 40){
				ta = 0;
				anime.SetInteger("ani", 10);
				patan = 31;
				}
			// On frame 5 the sword is spawned as a child and found again by its clone name. Frame
			// 15 destroys it, and after frame 40 the boss returns to state 31.
			if(ta == 5){
				GetComponent<AudioSource>().pitch = 1.2f;
				audioSource.PlayOneShot(ken_a);

				GameObject kenE = (GameObject)Instantiate(ken_A, transform.position, transform.rotation);
				kenE.transform.parent = transform;
				kenE.GetComponent<Transform>().localPosition = new Vector3(0.5f, 2.3f, 0.5f);
				kenE.GetComponent<Transform>().localRotation =Quaternion.Euler (new Vector3(70f,-90f,288f));
				kenE.GetComponent<Transform>().localScale = new Vector3(10f,10f,10f);
				// Unity names an instantiated copy after its prefab plus "(Clone)". So this lookup
				// only finds the sword if ken_A's prefab is named ken_bA.
				gekiZ = gameObject.transform.FindChild("ken_bA(Clone)").gameObject;

				}
			if(ta == 15){
				Destroy(gekiZ.gameObject);
				}
			break;
		case 80:	//Hit
			// Removes a sword or charge effect that the hit interrupted. Unity's overloaded null
			// check also treats an already destroyed object as null.
			if(gekiZ != null){
				Destroy(gekiZ.gameObject);
			}

			GetComponent<ParticleSystem>().Play();

			// Color channels above 1 brighten the material as a hit flash. White is restored when
			// a knockback ends with life above 150.
			cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1.5f, 1f, 1f, 1f);
			
			if(life > 0){
				GetComponent<AudioSource>().pitch = 1.5f;
				audioSource.PlayOneShot(dame);
				anime.SetInteger("ani", 30);	//モーション移る
				// The collider stays off through the knockback, which is what ends new hits until
				// the knockback finishes.
				GetComponent<BoxCollider>().enabled = false;
				patan = 85;
				}else{
					mein.GetComponent<meinsc>().taosi +=1;
					ta = 0;
					td = 0;
					GetComponent<BoxCollider>().enabled = false;
					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1.8f, 1.6f, 1.5f, 1f);
					GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
					siniE.transform.parent = transform;
					siniE.GetComponent<Transform>().localPosition = new Vector3(0f, 0.5f, 0f);
					siniE.GetComponent<Transform>().localRotation =Quaternion.Euler (new Vector3(90f, 0f, 0f));

					// A nonzero tdk means this hit or a recent one was jikikeri. In that case the
					// dying boss slides along zakuro's current kaku in state 900 instead of
					// collapsing in place.
					if(tdk >= 1){							//死ぬ時風車が飛んできたら、
						GetComponent<AudioSource>().pitch = 1f;
						audioSource.PlayOneShot(sini_b);
						anime.SetInteger("ani", 110);
						kakua = zakuro.GetComponent<zakurosc>().kaku;
						patan = 900;
					}else{
					anime.SetInteger("ani", 100);	//モーション移る
					
						GameObject kiriE = (GameObject)Instantiate(kiriefe, transform.position, transform.rotation);
						kiriE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, mypos.y+1.5f, mypos.z-0.5f);
						kiriE.transform.parent = transform;
						// rand sets the slash particle's start rotation. Its whole part also picks
						// the blood effect's tilt below.
						float rand = Random.Range(0.0f,180f);
						kiriE.GetComponent<ParticleSystem>().startRotation = rand;
						
						GetComponent<AudioSource>().pitch = 1f;
						audioSource.PlayOneShot(sini);

						GameObject tiE = (GameObject)Instantiate(tiefe, transform.position, transform.rotation);
						tiE.transform.parent = transform;
						tiE.GetComponent<Transform>().localPosition = new Vector3(0f, 4f, 0f);
							int katamuki = 1;
							// The whole part of rand picks the tilt: even gives katamuki -1.
							if((int)rand % 2 == 0){
								katamuki = -1;
							}
						// -90 + 30 * katamuki gives an x rotation of -60 when the whole part is
						// odd and -120 when it is even. For example, 47.3 gives -60.
						tiE.GetComponent<Transform>().localRotation =Quaternion.Euler (new Vector3(-90f + 30*katamuki, 90f, -90f));
					
					// td was cleared above, so this path runs the full 230-frame countdown in
					// state 1000.
					patan = 1000;
					}
				}
			break;
		case 85:			//ダメージの際の待機＝＞＞振り出しに戻る
			// Only the counter armed by the hit moves the boss. tda gives 5 pushes of 0.4 along
			// zakuro's kaku, tdb gives 8 pushes of 0.6 away from zakuro, and tdk gives 15 pushes.
			if(tda >= 1){				//風車こちらに飛んでくる
				tda++;
				kakua = zakuro.GetComponent<zakurosc>().kaku;
				tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.4f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * 0.4f);
				
				if(tda > 5){
					anime.SetInteger("ani", 10);	//モーション移る
					// Clearing all three counters re-arms every hit tag at once when the knockback
					// ends.
					tda = 0; tdb = 0; tdk = 0;
					if(life > 150){
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
						GetComponent<BoxCollider>().enabled = true;
						patan = 30;		//ここから敵追って
						}else{
							// Color and collider are left for case 200 to restore.
							patan = 200;		//発狂
						}
				}
			}

			if(tdb >= 1){
				tdb++;
				kakua = Mathf.Atan2 (zakuropos.x - mypos.x , zakuropos.z - mypos.z) * Mathf.Rad2Deg;
				tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * -0.6f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * -0.6f);
				
				if(tdb > 8){
					anime.SetInteger("ani", 10);	//モーション移る
					tda = 0; tdb = 0; tdk = 0;
					if(life > 150){
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
						GetComponent<BoxCollider>().enabled = true;
						patan = 30;		//ここから敵追って
						}else{
							patan = 200;		//発狂
						}
				}
			}

			if(tdk >= 1){				//風車こちらに飛んでくる
				tdk++;
				kakua = zakuro.GetComponent<zakurosc>().kaku;
				tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.8f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f);
				
				if(tdk > 15){
					anime.SetInteger("ani", 10);	//モーション移る
					tda = 0; tdb = 0; tdk = 0;
					if(life > 150){
						cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
						GetComponent<BoxCollider>().enabled = true;
						
						patan = 30;		//ここから敵追って
						}else{
							patan = 200;		//発狂
						}
				}
			}
			break;
		case 200:					//発狂
			// The first rage entry, or one after th exceeds 150 frames in state 210, triggers the
			// scream (300). Otherwise the boss goes straight back to 210 with normal color and an
			// enabled collider.
			if(keitai == 1 || th > 150){
				ta = 0;
				th = 0;
				keitai = 2;
				anime.SetInteger("ani", 50);	//モーション移る
				cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(4f, 4f, 4f, 1f);
				// Heading from the boss toward the world origin. State 300 moves along it by 0.4
				// per frame while still turning to face zakuro.
				kaku = Mathf.Atan2 (-mypos.x , -mypos.z) * Mathf.Rad2Deg;
				kamera.GetComponent<kamerasc>().yurasi = true;
				kamera.GetComponent<kamerasc>().patanb = 10;
				patan = 300;
				}else{
					cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
					GetComponent<BoxCollider>().enabled = true;
					patan = 210;		//ここから敵追って
				}
			break;
		case 210:					//発狂湧き出る　暗黒パワー
			rolly = Mathf.Atan2 (zakuropos.x - mypos.x , zakuropos.z - mypos.z) * Mathf.Rad2Deg;
			tra.localRotation =Quaternion.Euler (new Vector3(0f,rolly,0f));
			tra.localPosition += new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * (speed/8), 0f, Mathf.Cos(rolly * Mathf.PI / 180) * (speed/4));
			// ta triggers a charge every 51 frames. th counts total frames here and is cleared
			// only when the scream runs.
			ta++;
			th++;
			if(ta > 50){
				ta = 0;

				GetComponent<AudioSource>().pitch = 1.2f;
				audioSource.PlayOneShot(tame);

				GameObject tameE = (GameObject)Instantiate(tameefe, transform.position, transform.rotation);
				tameE.transform.parent = transform;
				tameE.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, 0f);
				tameE.GetComponent<Transform>().localRotation =Quaternion.Euler (new Vector3(90f, 0f, 0f));
				// gekiZ keeps the charge effect so state 400, or a hit in state 80, can destroy
				// it.
				gekiZ = gameObject.transform.FindChild("tameefe(Clone)").gameObject;

				cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(4f, 4f, 4f, 1f);
				GetComponent<BoxCollider>().enabled = false;
				anime.SetInteger("ani", 60);	//モーション移る
				patan = 400;
			}
			break;
		case 300:					//発狂で大きな叫び声
			rolly = Mathf.Atan2 (zakuropos.x - mypos.x , zakuropos.z - mypos.z) * Mathf.Rad2Deg;
			tra.localRotation =Quaternion.Euler (new Vector3(0f,rolly,0f));
			tra.localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180) * 0.4f, 0f, Mathf.Cos(kaku * Mathf.PI / 180) * 0.4f);
			ta++;
			// Three bursts, at frames 10, 30 and 50, each spawn baku flat on the ground just above
			// the boss's position.
			if(ta == 10 || ta == 30 || ta == 50){
				GetComponent<AudioSource>().pitch = 1f;
				audioSource.PlayOneShot(hiB);
				Instantiate(baku, transform.position+ new Vector3(0f,0.1f,0f), Quaternion.Euler (90f, 0f, 0f));
				}
			if(ta > 60){
				ta = 0;
				th = 0;
				anime.SetInteger("ani", 10);	//モーション移る
				cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
				GetComponent<BoxCollider>().enabled = true;
				patan = 210;
				}
			break;
		case 400:					//暗黒　ためため
			ta++;
			// The charge holds for 31 frames, then the collider comes back on and the camera
			// shakes before the shot.
			if(ta > 30){
				ta = 0;
				Destroy(gekiZ.gameObject);
				anime.SetInteger("ani", 65);	//モーション移る
				cube.GetComponent<SkinnedMeshRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
				GetComponent<BoxCollider>().enabled = true;
				kamera.GetComponent<kamerasc>().yurasi = true;
				patan = 410;
			}
			break;
		case 410:					//暗黒！
			ta++;
			if(ta == 10){
				GetComponent<AudioSource>().pitch = 1f;
				audioSource.PlayOneShot(hiA);
				// rolly was last set in state 210 and is not updated in 400 or 410. So tama
				// travels along the heading the boss had when the charge began; bossAtamasc moves
				// it by kakuT.
				GameObject tamaE = (GameObject)Instantiate(tama, transform.position + new Vector3(0f, 2f, 0f), Quaternion.Euler(0f, rolly + 90, 0f));
				tamaE.GetComponent<bossAtamasc>().kakuT = rolly;
			}
			if(ta > 30){
				ta = 0;
				anime.SetInteger("ani", 10);	//モーション移る
				patan = 210;
				}
			break;
		case 900:					//死にかけ突撃　モンスターが風車当てられて死ぬ瞬間
			// Counts on from tdk's value at the hit. A hit that armed tdk in the same frame gives
			// 35 pushes of 0.5 (tdk 2 to 36).
			tdk++;
			tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.5f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f);
			
			if(tdk > 35){
				tdk = 0;
				// Starting td at 100 skips the taore clip at td 60 and shortens the fall to 130
				// frames.
				td = 100;
				patan = 1000;
			}
			break;
		case 1000:					//死ぬまでカウント
			td++;
			if(td == 60){
				GetComponent<AudioSource>().pitch = 1f;
				audioSource.PlayOneShot(taore);
				}
			if(td > 160){
				// Darkens the material by 0.03 per channel each frame from td 161 until
				// destruction at td 231.
				cube.GetComponent<SkinnedMeshRenderer>().material.color -= new Color(0.03f, 0.03f, 0.03f, 0f);
			}
			if(td == 200){
				// On td 200 the boss sets meinsc's con to 2 and both sitai and patang to 0, while
				// the boss is still in the scene.
				mein.GetComponent<meinsc>().con = 2;
				mein.GetComponent<meinsc>().sitai = 0;
				mein.GetComponent<meinsc>().patang = 0;
				}
			if(td > 230){
				Destroy (gameObject);
			}
			break;
		default:
			break;
		}
	}

	void OnTriggerStay (Collider atari)					//当たり判定
	{												//		剣が当たったときtda tdbがたつ
		// The patan >= 20 gate ignores hits in states 0, 1 and 10. Each tag is checked against its
		// own counter, so different tags can land in the same call, each subtracting its own
		// damage.
		if(atari.gameObject.tag == "jikikena" && tda == 0 && patan >= 20){
			// Clearing ta lets any state entered after the hit time itself from zero.
			ta=0;
			patan = 80;
			life -= 10f;
			tda = 1;
		}
		if(atari.gameObject.tag == "jikikenb" && tdb == 0 && patan >= 20){
			ta=0;
			patan = 80;
			life -= 30f;
			tdb = 1;
		}
		if(atari.gameObject.tag == "jikikeri" && tdk == 0 && patan >= 20){
			ta=0;
			patan = 80;
			life -= 30f;
			tdk = 1;
		}
	}

}
