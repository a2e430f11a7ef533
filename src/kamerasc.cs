/*
 * Drives the camera as a frame-counted state machine: patan selects a camera mode each Update, and
 * most setup cases snap position, rotation and field of view once, then hand over to a case that
 * moves the camera every frame until a condition moves it on. The modes follow zakuro during play,
 * frame it together with a boss, stage three boss entrances and defeat shots, and run title and
 * opening cutscenes. boss is only read here and yurasi is only cleared here, so both are set from
 * outside. After the camera step, patanb runs a separate bloom flash that several camera cases
 * start by setting it to 10. Timers count Update calls, not seconds.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class kamerasc : MonoBehaviour {

	public AudioClip hi;
	public AudioClip baku;
	AudioSource audioSource;

	/// <summary>
	/// Read by the switch in Update; setup cases overwrite it to chain to the next mode, and cases
	/// such as 5, 10, 51, 62, 901 and 903 have no exit and wait for outside code to change it.
	/// </summary>
	public int patan;
	/// <summary>
	/// 0 is idle, 10 starts a bloom flash and 20 fades it.
	/// </summary>
	public int patanb;
	/// <summary>
	/// Each eased value moves 1/gen of its remaining distance per frame.
	/// </summary>
	int gen = 5;

	/// <summary>
	/// Because it counts Update calls, a wait written as ti &gt; 20f ends on the 21st frame
	/// whatever the frame rate.
	/// </summary>
	float ti; //カウンタ
	float tb; //bloom処理
	/// <summary>
	/// Ground-plane distance between zakuro and boss; in case 28 it also includes 8 extra units of
	/// camera standoff.
	/// </summary>
	public float kyori;
	/// <summary>
	/// Distance from the eased camera point (cx, cz) to its framing target in case 25.
	/// </summary>
	float kyorikame;

	float kasoku; //タイトルで使う「か」の移動の加速度
	/// <summary>
	/// Reused per mode: bearing from boss to zakuro in case 28, progress easing from 1 toward 0 in
	/// case 850, and an orbit angle in degrees in case 901.
	/// </summary>
	public float kaku;
	float mmx;
	float mmz;
	/// <summary>
	/// Carried between frames so cases 10 and 25 ease from wherever the camera last was instead of
	/// jumping.
	/// </summary>
	float cx;
	float cy;
	float cz;

	/// <summary>
	/// Added only to the rendered y and never stored in cy, so the shake leaves no drift.
	/// </summary>
	float yure;//タイトルの画面の揺れ
	int ty;    //タイトルの画面の揺れを止めるタイミングに使うカウンタ
	/// <summary>
	/// Setting this true starts one 41-frame shake in cases 25 and 28; the shake clears it when it
	/// ends.
	/// </summary>
	public bool yurasi;

	public GameObject bossA; //ゲーム開始時に表示される3人のボスの表示オブジェクト
	public GameObject bossB;
	public GameObject bossC;
	public GameObject be_a; //倒した時に出す文字のオブジェクト
	public GameObject be_b;
	public GameObject be_c;
	public GameObject be_d;
	public GameObject yuki;
	public GameObject mein;
	public GameObject zakuro;

	float rollx;
	float rolly;
	float rollz;

	public GameObject boss;
	public Transform tra;
	Camera cam;
	Bloom bloom;

	/// <summary>
	/// Update expects this object to also carry a Camera, AudioSource and Bloom, plus the Light
	/// that several cases toggle.
	/// </summary>
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();
		tra = this.GetComponent<Transform>();
		cam = this.GetComponent<Camera>();
		bloom = this.GetComponent<Bloom>();
	}
	
	// Update is called once per frame
	void Update () {
		// Both positions are sampled once per frame, so checks against camepos see the camera
		// before this frame's move; those checks read world position while moves write
		// localPosition, and the two agree only while the camera's parent adds no offset.
		Vector3 camepos = transform.position; //カメラの位置情報
		Vector3 zaku = zakuro.transform.position; //ザクロの位置情報
		switch(patan){
		case 5:
			break;
		case 9: //戦い
			tra.localPosition = new Vector3(0f,20f,0f);
			tra.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
			cam.fieldOfView = 15f;
			ti = 0f;
			patan = 10;
			break;
		case 10:
			// Targets zakuro's x clamped to [-35, 35] and zakuro's z clamped to [-25, 25] minus
			// 18, so 7 and -43 are the clamped ends 25-18 and -25-18. With gen 5, a target 10
			// units away leaves a gap of 8, 6.4, then 5.12 over three frames.
			if(zaku.x < 35f && zaku.x > -35f){
				cx += (zaku.x - cx)/gen;
			}
			if(zaku.x >= 35f){
				cx += (35f - cx)/gen;
			}
			if(zaku.x <= -35f){
				cx += (-35f - cx)/gen;
			}
			if(zaku.z < 25f && zaku.z > -25f){
				cz += (zaku.z-18f - cz)/gen;
			}
			if(zaku.z >= 25f){
				cz += (7f - cz)/gen;
			}
			if(zaku.z <= -25f){
				cz += (-43f - cz)/gen;
			}
			// Pitch and height fall as zakuro moves toward negative z: at z = -20 the pitch is 19
			// degrees and the height 8.6.
			if(zaku.z <= 0f){
				rollx = 35f + zaku.z*0.8f;  //回転の調整
				tra.localRotation = Quaternion.Euler(new Vector3(rollx,0f,0f));
				cy = 15f + zaku.z*0.32f;    //高さの調整
			}else{
				rollx = 35f;//上記と同じ
				tra.localRotation = Quaternion.Euler(new Vector3(rollx,0f,0f));
				cy = 15f;
			}
			// Below z = -10 the field of view eases toward 35 + 0.4z, which is 27 at z = -20;
			// otherwise it eases toward 31 at a tenth of the gap per frame.
			if(zaku.z <= -10f){
				cam.fieldOfView += (35f + zaku.z*0.4f - cam.fieldOfView)/gen;
			}else{
				cam.fieldOfView += (31f - cam.fieldOfView)/10f;
			}
			tra.localPosition = new Vector3(cx,cy,cz);
			break;

		// Position is left alone, so case 25 eases from wherever play left cx, cy and cz.
		case 20: //ボス登場前のカメラ
			tra.localRotation = Quaternion.Euler(new Vector3(35f,0f,0f));
			cam.fieldOfView = 50f;
			this.GetComponent<Light>().enabled = false;
			patan = 25;
			break;

		case 25:
			// With no boss to frame, the camera falls back to plain following in case 10.
			if(boss == null){
				patan = 10;
				break;
			}
			Vector3 bosspos = boss.transform.position;
			// The target is the midpoint of zakuro and boss, shifted 18 back in z as in case 10;
			// once the eased point is within 1 unit of it, position, angle and field of view stop
			// updating until the pair moves.
			kyorikame = Mathf.Sqrt(Mathf.Pow(cx-(zaku.x + bosspos.x)/2,2)+Mathf.Pow(cz-((zaku.z + bosspos.z)/2 -18f),2)); //2つの位置の計算
			if(kyorikame > 1f){
				cx += ((zaku.x + bosspos.x)/2 - cx)/15;
				cz += (((zaku.z + bosspos.z)/2 -18f) - cz)/15;
				if( (zaku.z + bosspos.z)/2 <= 0f){  //画角の調整
					rollx = 35f + (zaku.z + bosspos.z)/2*0.8f;
					tra.localRotation = Quaternion.Euler(new Vector3(rollx,0f,0f));

					cy = 15f + (zaku.z + bosspos.z)/2*0.32f;
				}else{
					tra.localRotation = Quaternion.Euler(new Vector3(35f,0f,0f));
					cy = 15f;
				}
				kyori = Mathf.Sqrt(Mathf.Pow(zaku.z-bosspos.z,2)+Mathf.Pow(zaku.x-bosspos.x,2)); //距離計算
				// Field of view eases toward 25 plus the pair's distance, so characters 20 apart
				// give about 45 degrees; closer than 5, it keeps its current value.
				if(kyori > 5f){//画角(FOV)の調整
					cam.fieldOfView += (0f+25f+kyori-cam.fieldOfView)/15f;
				}
			}

			//画面の揺れの調整
			if(yurasi){
				// Shake: ty is 0 on its first frame, so it starts with the 0.2 step; yure alternates
				// between a falling offset and 0 every 5 frames and clears after 40.
				if(ty == 0){
					yure = 0.2f;
				}
				if(ty == 10){
					yure = 0.15f;
				}
				if(ty == 20){
					yure = 0.1f;
				}
				if(ty == 30){
					yure = 0.05f;
				}
				if(ty == 5 || ty == 15 || ty == 25 || ty == 35){
					yure = 0f;
				}
				ty += 1;
				if(ty > 40){
					ty = 0;
					yurasi = false;
				}
			}

			tra.localPosition = new Vector3(cx,cy + yure,cz);
			break;

		case 27:
			tra.localPosition = new Vector3(0f,8f,-14f);
			tra.localRotation = Quaternion.Euler(new Vector3(10f,0f,0f));
			cam.fieldOfView = 30f;
			this.GetComponent<Light>().enabled = false;
			patan = 28;
			break;

		case 28: //画角の調整
			// Losing the boss returns to the play setup in case 9.
			if(boss == null){
				patan = 9;
				break;
			}
			Vector3 bosspos2 = boss.transform.position;
			// Atan2(dx, dz) converted to degrees gives the yaw that faces the boss, with 0
			// pointing along +z.
			rolly = Mathf.Atan2(bosspos2.x - camepos.x,bosspos2.z - camepos.z)*180/Mathf.PI;
			tra.localRotation = Quaternion.Euler(new Vector3(10f,rolly,0f));
			// The camera sits on the line from the boss through zakuro, 8 units past zakuro and
			// turned 2.5 degrees: with the boss at the origin and zakuro at (0, 0, -10), the
			// bearing is 182.5, the distance 18, and the camera lands near (-0.79, 3, -17.98).
			kaku = Mathf.Atan2(zaku.x - bosspos2.x,zaku.z - bosspos2.z)*180/Mathf.PI +2.5f;
			kyori = Mathf.Sqrt(Mathf.Pow(bosspos2.z-zaku.z,2)+Mathf.Pow(bosspos2.x-zaku.x,2))+8;
			mmx = kyori*Mathf.Sin(Mathf.Deg2Rad*kaku) + bosspos2.x;
			mmz = kyori*Mathf.Cos(Mathf.Deg2Rad*kaku) + bosspos2.z;
			// This uses yure from the previous frame, because the shake update below runs after
			// the position is set.
			tra.localPosition = new Vector3(mmx,3f + yure,mmz);

			if(yurasi){ //画面の揺れを調整
				if(ty == 0){
					yure = 0.2f;
				}
				if(ty == 10){
					yure = 0.15f;
				}
				if(ty == 20){
					yure = 0.1f;
				}
				if(ty == 30){
					yure = 0.05f;
				}
				if(ty == 5 || ty == 15 || ty == 25 || ty == 35){
					yure = 0f;
				}
				ty += 1;
				if(ty > 40){
					ty = 0;
					yurasi = false;
				}
			}
			break;

		// First boss entrance: it freezes player input, resets zakuro to the origin, and spawns
		// bossA under mein at a set local position and scale before the slide in case 31.
		case 30:
			tra.localPosition = new Vector3(-35f,0.5f,18f);
			tra.localRotation = Quaternion.Euler(new Vector3(350f,0f,0f));
			cam.fieldOfView = 50f;
			zakuro.GetComponent<zakurosc>().sousa = false; //操作を無効
			zakuro.GetComponent<zakurosc>().kougeki = false;
			zakuro.GetComponent<Transform>().localPosition = new Vector3(0f,0f,0f); //ザクロの基本姿勢に戻す
			zakuro.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
			var Cloneboss1 = (GameObject) Instantiate(bossA, transform.position, transform.rotation);//bossAを登場させる
			Cloneboss1.transform.parent = mein.transform; // mein配下にしておく
			Cloneboss1.GetComponent<Transform>().localPosition = new Vector3(-25f,0f,25f); //位置の調整
			Cloneboss1.GetComponent<Transform>().localScale = new Vector3(0.6f,0.6f,0.6f);
			patan = 31;
			break;

		case 31:
			// Slides 0.2 per frame from x -35 to -24, about 55 frames, then snaps to the exact end
			// pose.
			if(camepos.x < -24){//スライド
				tra.localPosition += new Vector3(0.2f,0f,0f);
			}else{
				tra.localPosition = new Vector3(-24f,0.5f,18f);
				ti = 0f;
				patan = 32;
			}
			break;

		case 32://HPが0になったときのカウンタ
			// After 21 frames, shows be_a, plays baku and starts the flash; the 0.8 pitch stays on
			// the shared AudioSource until another case sets it.
			ti += 1;
			if(ti > 20f){
				ti = 0f;
				be_a.GetComponent<SpriteRenderer>().enabled = true;
				this.GetComponent<AudioSource>().pitch = 0.8f;
				audioSource.PlayOneShot(baku);
				patanb = 10;
				patan = 33;
			}
			break;
		case 33:
			ti += 1;
			// Ends after 121 frames or on a Z press; by then boss must carry a bossAsc, whose
			// patan is set to 10 as input returns to the player and the camera goes back to boss
			// framing in case 25.
			if(ti > 120f || Input.GetKeyDown ("z")){ //ボタンを押しても終了
				ti = 0f;
				tra.localPosition = new Vector3(0f,20f,0f);
				tra.localRotation = Quaternion.Euler(new Vector3(35f,0f,0f));
				cam.fieldOfView = 50f;
				this.GetComponent<Light>().enabled = false;
				be_a.GetComponent<SpriteRenderer>().enabled = false;
				boss.GetComponent<bossAsc>().patan = 10;
				zakuro.GetComponent<zakurosc>().sousa = true;
				zakuro.GetComponent<zakurosc>().kougeki = true;
				patan = 25;
			}
			break;

		// Second entrance, built like cases 30 to 33 but with bossB, a side view, and a descent
		// instead of a slide.
		case 35:
			tra.localPosition = new Vector3(20f,6f,20f);
			tra.localRotation = Quaternion.Euler(new Vector3(0f,45f,0f));
			cam.fieldOfView = 50f;
			zakuro.GetComponent<zakurosc>().sousa = false;
			zakuro.GetComponent<zakurosc>().kougeki = false;
			zakuro.GetComponent<Transform>().localPosition = new Vector3(0f,0f,0f);
			zakuro.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
			var Cloneboss2 = (GameObject) Instantiate(bossB, transform.position, transform.rotation);
			Cloneboss2.transform.parent = mein.transform;
			Cloneboss2.GetComponent<Transform>().localPosition = new Vector3(25f,0f,25f);
			Cloneboss2.GetComponent<Transform>().localScale = new Vector3(0.5f,0.5f,0.5f);
			patan = 36;
			break;

		case 36:
			// Lowers 0.04 per frame from y 6 to 1, about 125 frames.
			if(camepos.y > 1){
				tra.localPosition -= new Vector3(0f,0.04f,0f);
			}else{
				tra.localPosition = new Vector3(20f,1f,20f);
				ti = 0f;
				patan = 37;
			}
			break;

		case 37:
			ti += 1;
			if(ti > 20f){
				ti = 0f;
				be_b.GetComponent<SpriteRenderer>().enabled = true;
				this.GetComponent<AudioSource>().pitch = 0.8f;
				audioSource.PlayOneShot(baku);
				patanb = 10;
				patan = 38;
			}
			break;
		case 38:
			ti += 1;
			// Same exit as case 33, handing off to the bossBsc on boss.
			if(ti > 120f || Input.GetKeyDown ("z")){
				ti = 0f;
				tra.localPosition = new Vector3(0f,20f,0f);
				tra.localRotation = Quaternion.Euler(new Vector3(35f,0f,0f));
				cam.fieldOfView = 50f;
				this.GetComponent<Light>().enabled = false;
				be_b.GetComponent<SpriteRenderer>().enabled = false;
				boss.GetComponent<bossBsc>().patan = 10;
				zakuro.GetComponent<zakurosc>().sousa = true;
				zakuro.GetComponent<zakurosc>().kougeki = true;
				patan = 25;
			}
			break;

		// Third entrance with bossC; besides its pose, zakuro's kaku is also zeroed.
		case 40:
			tra.localPosition = new Vector3(0f,0.2f,-12f);
			tra.localRotation = Quaternion.Euler(new Vector3(350f,0f,0f));
			cam.fieldOfView = 30f;
			zakuro.GetComponent<zakurosc>().sousa = false;
			zakuro.GetComponent<zakurosc>().kougeki = false;
			zakuro.GetComponent<zakurosc>().kaku = 0f;
			zakuro.GetComponent<Transform>().localPosition = new Vector3(0f,0f,0f);
			zakuro.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
			var Cloneboss3 = (GameObject) Instantiate(bossC, transform.position, transform.rotation);
			Cloneboss3.transform.parent = mein.transform;
			Cloneboss3.GetComponent<Transform>().localPosition = new Vector3(0f,0f,25f);
			Cloneboss3.GetComponent<Transform>().localScale = new Vector3(0.6f,0.6f,0.6f);
			patan = 41;
			break;

		case 41:
			// Accelerating dolly in which each step is 0.1 plus a boost growing 0.01 per frame, so
			// the 24 units from z -12 to 12 take 60 frames (6 + 0.01·60·61/2 ≈ 24.3); kasoku is
			// reset so the next run starts slow.
			if(camepos.z < 12){
				kasoku += 0.01f;
				tra.localPosition += new Vector3(0f,0f,0.1f+kasoku);
			}else{
				tra.localPosition = new Vector3(0f,0.2f,12f);
				kasoku = 0f;
				ti = 0f;
				patan = 42;
			}
			break;

		case 42:
			ti += 1;
			if(ti > 20f){
				ti = 0f;
				be_c.GetComponent<SpriteRenderer>().enabled = true;
				this.GetComponent<AudioSource>().pitch = 0.8f;
				audioSource.PlayOneShot(baku);
				patanb = 10;
				patan = 43;
			}
			break;
		case 43:
			ti += 1;
			// Same exit as case 33, for the bossCsc on boss.
			if(ti > 120f || Input.GetKeyDown ("z")){
				ti = 0f;
				tra.localPosition = new Vector3(0f,20f,0f);
				tra.localRotation = Quaternion.Euler(new Vector3(35f,0f,0f));
				cam.fieldOfView = 50f;
				this.GetComponent<Light>().enabled = false;
				be_c.GetComponent<SpriteRenderer>().enabled = false;
				boss.GetComponent<bossCsc>().patan = 10;
				zakuro.GetComponent<zakurosc>().sousa = true;
				zakuro.GetComponent<zakurosc>().kougeki = true;
				patan = 25;
			}
			break;

		// Defeat shot rolled 40 degrees; after a 41-frame hold, case 47 zooms in.
		case 45:
			tra.localPosition = new Vector3(0f,6f,-10f);
			rollz = 40f;
			tra.localRotation = Quaternion.Euler(new Vector3(0f,0f,rollz));
			cam.fieldOfView = 40f;
			patan = 46;
			break;

		case 46:
			ti += 1;
			if(ti > 40f){
				ti = 0f;
				patan = 47;
			}
			break;

		case 47:
			// Field of view eases toward 9 and stops at or below 10, while roll follows it: 40 at
			// a 40-degree view, 0 at 24, and -35 at 10.
			if(cam.fieldOfView > 10f){
				cam.fieldOfView += (9f - cam.fieldOfView)/15f;
				rollz = 40f - (40f - cam.fieldOfView)*2.5f;
				tra.localRotation = Quaternion.Euler(new Vector3(0f,0f,rollz));
			}else{
				ti = 0f;
				patan = 48;
			}
			break;

		case 48:
			ti += 1;
			if(ti > 20f){
				ti = 0f;
				be_d.GetComponent<SpriteRenderer>().enabled = true;
				this.GetComponent<AudioSource>().pitch = 0.8f;
				audioSource.PlayOneShot(baku);
				patanb = 10;
				patan = 49;
			}
			break;
		case 49:
			ti += 1;
			// Unlike the boss exits, this one restores no player input or position and goes
			// straight to case 9, which resets the pose again.
			if(ti > 120f || Input.GetKeyDown ("z")){
				ti = 0f;
				tra.localRotation = Quaternion.Euler(new Vector3(35f,0f,0f));
				cam.fieldOfView = 50f;
				be_d.GetComponent<SpriteRenderer>().enabled = false;
				patan = 9;
			}
			break;

		// Field of view then eases toward 10 by a fifteenth per frame and rests once at or below
		// 11; case 51 has no exit.
		case 50:
			tra.localPosition = new Vector3(-7f,5f,14f);
			tra.localRotation = Quaternion.Euler(new Vector3(355f,21f,0f));
			cam.fieldOfView = 30f;
			patan = 51;
			break;

		case 51:
			if(cam.fieldOfView > 11f){
				cam.fieldOfView += (10f - cam.fieldOfView)/15f;
			}
			break;

		// Case 61 widens the view 0.5 per frame from 15 to 60 over 90 frames while rolling 0.2 per
		// frame, then flips the yaw to the opposite side, lights up and flashes; case 62 narrows
		// from 80 to 50 in about 38 frames and holds.
		case 60:
			tra.localPosition = new Vector3(0f,0.5f,0f);
			rollz = 0f;
			tra.localRotation = Quaternion.Euler(new Vector3(-10f,-90f,rollz));
			cam.fieldOfView = 15f;
			patan = 61;
			break;

		case 61:
			if(cam.fieldOfView < 60f){
				cam.fieldOfView += 0.5f;
				rollz += 0.2f;
				tra.localRotation = Quaternion.Euler(new Vector3(-10f,-90f,rollz));
			}else{
				rollz = 0f;
				tra.localRotation = Quaternion.Euler(new Vector3(-10f,90f,rollz));
				cam.fieldOfView = 80f;
				tra.localPosition = new Vector3(0f,1.5f,0f);
				this.GetComponent<Light>().enabled = true;
				patanb = 10;
				patan = 62;
			}
			break;

		case 62:
			if(cam.fieldOfView > 50f){
				cam.fieldOfView -= 0.8f;
				rollz += 0.15f;
				tra.localRotation = Quaternion.Euler(new Vector3(-10f,90f,rollz));
			}
			break;

		// Part of the cutscene begun at case 800: slides left 0.2 per frame until world x passes
		// -16, about 90 frames from x 2.
		case 845:
			tra.localPosition -= new Vector3(0.2f,0f,0f);
			if(camepos.x < -16f){
				patan = 846;
			}
			break;
		case 846:
			ti += 1;
			// After a 41-frame hold, sets up the swoop with kaku as progress starting at 1.
			if(ti > 40f){
				ti = 0f;
				tra.localPosition = new Vector3(18f,15f,15f);
				tra.localRotation = Quaternion.Euler(new Vector3(35f,220f,35f));
				cam.fieldOfView = 30f;
				kaku = 1f;
				patan = 850;
			}
			break;
		case 850:
			// kaku loses a thirtieth of itself per frame and falls below 0.05 after 89 frames. At
			// 1 the camera is 24 from zakuro at 420 degrees (60) and 15 high, with pitch 35 and
			// roll 35; near 0 it is 4 away at 120 degrees on the ground, pitch -5 and roll 0.
			// Rotation uses kaku before that frame's decay.
			rolly = Mathf.Atan2(zaku.x - camepos.x,zaku.z - camepos.z)*180/Mathf.PI;
			tra.localRotation = Quaternion.Euler(new Vector3(35f-(40f-40f*kaku),rolly,35f-(35f-35f*kaku)));
			kaku += (0f - kaku)/30f;
			mmx = (20f*kaku+4f)*Mathf.Cos(Mathf.Deg2Rad*(120f+300f*kaku)) + zaku.x;
			mmz = (20f*kaku+4f)*Mathf.Sin(Mathf.Deg2Rad*(120f+300f*kaku)) + zaku.z;
			tra.position = new Vector3(mmx,15f*kaku,mmz);
			if(kaku < 0.05f){
				ti = 0;
				patan = 860;
			}
			break;

		case 900://yukiアニメーション開始(タイトル)
			tra.localPosition = new Vector3(1.5f,2.5f,-4f);
			cam.fieldOfView = 15f;
			kaku = 0f;
			yuki.GetComponent<ParticleSystem>().enableEmission = true;
			patan = 901;
			break;

		case 901://yukiアニメーションの動きの調整
			rolly = Mathf.Atan2(zaku.x - camepos.x,zaku.z - camepos.z)*180/Mathf.PI;
			tra.localRotation = Quaternion.Euler(new Vector3(50f,rolly,0f));
			// Circles zakuro at radius 15 and height 18, 0.4 degrees per frame, so one turn takes
			// 900 frames.
			kaku += 0.4f;
			mmx = 15f*Mathf.Cos(Mathf.Deg2Rad*(kaku)) + zaku.x;
			mmz = 15f*Mathf.Sin(Mathf.Deg2Rad*(kaku)) + zaku.z;
			tra.position = new Vector3(mmx,18f,mmz);
			break;

		// Stops the snow and parks in case 903, which waits for patan to be changed elsewhere.
		case 902:
			yuki.GetComponent<ParticleSystem>().enableEmission = false;
			patan = 903;
			break;
		case 903:
			break;

		case 1000: //開始演出
			tra.localPosition = new Vector3(1.5f,3.1f,-4f);
			cam.fieldOfView = 40f;
			patan = 1001;
			break;
		case 1001:
			// Backs away 0.05 in x and 0.03 in y per frame while turning toward zakuro, about 60
			// frames from x 1.5, then drifts on and widens the view 0.5 per frame to 80, about 80
			// more frames, and holds.
			if(camepos.x > -1.5f){
				rolly = Mathf.Atan2(zaku.x - camepos.x,zaku.z - camepos.z)*180/Mathf.PI;
				tra.localRotation = Quaternion.Euler(new Vector3(0f,rolly,0f));
				tra.localPosition -= new Vector3(0.05f,0.03f,0f);
			}else if(cam.fieldOfView < 80f){
				tra.localPosition -= new Vector3(0.02f,0f,0f);
				cam.fieldOfView += 0.5f;
			}
			break;

		// Values not listed above land here; the inner switch handles four more modes and ignores
		// anything else.
		default:
			switch(patan){
			case 0: //bootタイトル用
				tra.localPosition = new Vector3(0f,20f,0f);
				tra.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
				cam.fieldOfView = 15f;
				ti = 0f;
				patan = 5;
				break;
			// Opening cutscene entry: case 840 widens this tight view 0.2 per frame until it
			// passes 23, only then counts 31 frames, and cuts to a new angle with the hi sound
			// before case 845.
			case 800:
				tra.localPosition = new Vector3(3.8f,5.5f,20f);
				tra.localRotation = Quaternion.Euler(new Vector3(0f,342f,0f));
				cam.fieldOfView = 10f;
				this.GetComponent<AudioSource>().pitch = 0.8f;
				audioSource.PlayOneShot(baku);
				patan = 840;
				break;
			case 840:
				if(cam.fieldOfView <= 23f){
					cam.fieldOfView += 0.2f;
				}else{
					ti += 1;
				}
				if(ti > 30f){
					ti = 0f;
					tra.localPosition = new Vector3(2f,2f,20f);
					tra.localRotation = Quaternion.Euler(new Vector3(0f,50f,0f));
					cam.fieldOfView = 25f;
					this.GetComponent<AudioSource>().pitch = 0.7f;
					audioSource.PlayOneShot(hi);
					patan = 845;
				}
				break;
			case 860:
				ti += 1;
				if(ti > 55f){
					ti = 0f;
					// After a 56-frame hold, sets meinsc's dankai to 23 and enters play through
					// case 9.
					mein.GetComponent<meinsc>().dankai = 23;
					patan = 9;
				}
				break;
			}
			break;
		} //パターン終了

		//ポストプロセスエフェクトの処理
		switch(patanb){
		case 0:
			//処理なし
			break;
		//白いフラッシュのようなエフェクト
		case 10:
			tb = 1f; //調整値
			this.GetComponent<Bloom>().enabled = true;
			bloom.bloomIntensity = 1f; //bloomIntensityが強度
			patanb = 20;
			break;
		case 20:
			// Fading 0.02 per frame from 1, tb drops below 0 after about 51 frames, when Bloom is
			// switched off.
			tb -= 0.02f; //減衰。小さくなっていく
			bloom.bloomIntensity = tb;
			if(tb < 0){
				this.GetComponent<Bloom>().enabled = false;
				patanb = 0; //終了
			}
			break;
		}

	}
}
