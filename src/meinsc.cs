/*
 * Runs the whole game flow as a per-frame state machine keyed on dankai: logo, title, optional
 * costume pick, intro camera sequence, play with enemy waves, death with continue or game over,
 * ending, and back to title. Most states count frames in t or step the kuro overlay's alpha kuroa
 * by 0.02 per frame, then set dankai to the next state. Play (state 90) runs a second switch on
 * patang that clones enemies as children of this object and redraws a three-digit counter from
 * taosi. Other objects are driven by writing public fields on zakurosc, kamerasc, bgmsc and
 * tekiAsc; this file never raises taosi or sitai, never sets sibou true, and never enters state 23
 * or 1000, so those happen only through the public fields.
 */
using UnityEngine;

public class meinsc: MonoBehaviour {

	/// <summary>
	/// botana is played on cursor moves and confirms, botanb on the game-over and give-up confirms,
	/// and baku at half pitch on death.
	/// </summary>
	public AudioClip botana;
	public AudioClip botanb;
	public AudioClip baku;
	/// <summary>
	/// Cached in Start. Pitch is set through a fresh GetComponent call on the same object, so it
	/// changes this same source, and the pitch stays set until changed again.
	/// </summary>
	AudioSource audioSource;

	/// <summary>
	/// Stage number: 1 takes the intro route in state 15 and loses directly to game over, 2 and 3
	/// get a setup wave and a continue prompt, 4 goes to the boss route. State 111 sets it back to
	/// 1.
	/// </summary>
	public int con=1;

	/// <summary>
	/// Frame counter shared by most states. Each state resets it to 0 on leaving, and state 21 uses
	/// it as a 0/1 flag instead.
	/// </summary>
	int t;
	/// <summary>
	/// Current state of the Update switch. It starts at 0 unless set in the inspector, so the first
	/// frame goes to the logo state 1.
	/// </summary>
	public int dankai;
	/// <summary>
	/// Wave sub-state inside state 90: 0 sets up the wave, 10 spawns, 11 ends the wave once, and
	/// 10000 and 500 have no case, so nothing spawns while it holds either value.
	/// </summary>
	public int patang;
	/// <summary>
	/// Frames spent in patang 10, compared with 2400 or 2880, which is 80 or 96 seconds at the 30
	/// fps target.
	/// </summary>
	int jikan;

	/// <summary>
	/// kamera gets numeric codes in patan and patanb, and bgm gets a track index in bgm plus the
	/// narasu flag to play it.
	/// </summary>
	public GameObject kamera;
	public GameObject bgm;
	public GameObject canvas;
	/// <summary>
	/// The GameObjects that follow are sprites whose SpriteRenderer the states enable, disable or
	/// tint. kuro is the overlay whose alpha the fades step.
	/// </summary>
	public GameObject title;
	public GameObject tit_b;
	public GameObject kuro;
	public GameObject jouge;
	public GameObject skip;
	public GameObject start;
	public GameObject sousa;
	public GameObject batu;
	public GameObject owari;
	public GameObject kiri;
	public GameObject go;

	public GameObject konte;
	public GameObject maru_a;
	public GameObject maru_b;

	/// <summary>
	/// Fade alpha. A fade from 0 to 1 at 0.02 per frame takes 50 frames. The tit_b and ending-image
	/// fades reuse it too.
	/// </summary>
	public float kuroa;

	public GameObject ed01;
	public GameObject lifewaku;
	public GameObject life;

	/// <summary>
	/// One image per sentaku value: the huku_ images in the costume menu and the ed_ images in the
	/// ending.
	/// </summary>
	public GameObject huku_a;
	public GameObject huku_b;
	public GameObject huku_c;

	public GameObject ed_a;
	public GameObject ed_b;
	public GameObject ed_c;

	public GameObject urawaza;

	public GameObject rogo;

	/// <summary>
	/// Digit objects for the counter, ones in suu1, tens in suu2, hundreds in suu3. s0 to s9 are
	/// the sprites for digits 0 to 9.
	/// </summary>
	public GameObject suu1;
	public GameObject suu2;
	public GameObject suu3;
	public Sprite s0,s1,s2,s3,s4,s5,s6,s7,s8,s9;

	/// <summary>
	/// Unlock level: 0 skips the costume menu, 1 cycles two costumes, 2 cycles three. It is raised
	/// at the ending from taosi, or set to 2 by holding v when starting.
	/// </summary>
	public int kakusi; 
	/// <summary>
	/// Chosen costume, 0 to 2. It is passed to zakurosc.isyou and picks the ending image.
	/// </summary>
	public int sentaku;

	/// <summary>
	/// Both are replaced by GameObject.Find in Start, so the scene needs objects named zakuro and
	/// jimen.
	/// </summary>
	public GameObject zakuro;
	public GameObject setuko;

	/// <summary>
	/// tekiA is cloned for every ordinary enemy and bossD only for the stage-4 boss. All clones are
	/// parented to this object so the child loops can clear them.
	/// </summary>
	public GameObject tekiA;
	public GameObject bossD;

	int i;
	/// <summary>
	/// Cycles 0,1,2,3 and is handed to each enemy spawned in patang 10.
	/// </summary>
	int level;
	/// <summary>
	/// taosi is the count shown; taosix is the value last drawn, and the display is redrawn only
	/// when the two differ.
	/// </summary>
	public int taosi;
	public int taosix;
	/// <summary>
	/// toujou counts spawns in the current wave; sitai is the number still queued, and one is
	/// spawned per frame while it is above 0.
	/// </summary>
	public int toujou;
	public int sitai;
	/// <summary>
	/// Spawn offset x and z, and the bearing in degrees used to compute them.
	/// </summary>
	float xxx;
	float zzz;
	float kaku;

	public Material m1,m2;
	public GameObject jimen;

	/// <summary>
	/// Continue cursor in state 101: true means continue (maru_a), false means give up (maru_b).
	/// </summary>
	bool conon;

	/// <summary>
	/// Death flag, checked only in state 90 and cleared in state 15.
	/// </summary>
	public bool sibou;

	public Transform tra_za;

	/// <summary>
	/// Cached renderers for the digit objects, used by the counter redraw.
	/// </summary>
	SpriteRenderer suu1s;
	SpriteRenderer suu2s;
	SpriteRenderer suu3s;
	
	//初期化

	void Awake(){
		// Every frame count and the 0.02 fade step in this class assume this rate.
		Application.targetFrameRate = 30;
	
	}
	/// <summary>
	/// Caches components. zakuro.GetComponent throws if no object named zakuro exists.
	/// </summary>
	void Start () {
		audioSource = gameObject.GetComponent<AudioSource>();

		zakuro=GameObject.Find("zakuro");
		tra_za=zakuro.GetComponent<Transform>();

		jimen=GameObject.Find("jimen");

		suu1s=suu1.GetComponent<SpriteRenderer>();
		suu2s=suu2.GetComponent<SpriteRenderer>();
		suu3s=suu3.GetComponent<SpriteRenderer>();

	}

	// Update is called once per frame
	void Update () {
		// Each case handles one frame of its state. Transitions take effect on the next frame, so
		// no two states run in the same frame.
		switch(dankai){

		// Title screen. t>5 means z is accepted only from the sixth frame after entering.
		case 10:
			t++;
			if(Input.GetKeyDown("z")&&t>5){
				// Pitch is reset to 1 before each click because the death sound leaves it at 0.5.
				GetComponent<AudioSource>().pitch=1f;
				audioSource.PlayOneShot(botana);

				start.GetComponent<SpriteRenderer>().enabled=false;
				t=0;
				kuroa = 0f;
				// Holding v while pressing z unlocks all three costumes for this session.
				if(Input.GetKey("v")){
					kakusi=2;
				}
				dankai=11;
			}
			break;

		// Fades to black over 50 frames. With no unlock it goes straight to run setup; otherwise
		// it opens the costume menu over a 75% overlay.
		case 11:
			kuroa=kuroa+0.02f;
			kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f, kuroa);
			if(kuroa>=1f){
				kuroa=1f;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
				if(kakusi==0){
					title.GetComponent<SpriteRenderer>().enabled=false;
					dankai=15;
				}else{
					kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f,0.75f);
					start.GetComponent<SpriteRenderer>().enabled=true;
					huku_a.GetComponent<SpriteRenderer>().enabled=true;
					dankai=12;
				}
			}
			break;

		// Costume menu. GetKey repeats while the arrow is held, once every 6 frames because t
		// restarts at 0. Cycle with kakusi 1: 0,1,0. Cycle with kakusi 2: 0,1,2,0.
		case 12:
			t++;
			if(Input.GetKey(KeyCode.RightArrow)&&t>5){
				if(sentaku==0){
					huku_a.GetComponent<SpriteRenderer>().enabled=false;
					huku_b.GetComponent<SpriteRenderer>().enabled=true;
					sentaku=1;
				}else if(sentaku==1&&kakusi==1){
					huku_b.GetComponent<SpriteRenderer>().enabled=false;
					huku_a.GetComponent<SpriteRenderer>().enabled=true;
					sentaku=0;
				}else if(sentaku==1&&kakusi==2){
					huku_b.GetComponent<SpriteRenderer>().enabled=false;
					huku_c.GetComponent<SpriteRenderer>().enabled=true;
					sentaku=2;

				}else if(sentaku==2){
					huku_c.GetComponent<SpriteRenderer>().enabled=false;
					huku_a.GetComponent<SpriteRenderer>().enabled=true;
					sentaku=0;
				}
				t=0;
				GetComponent<AudioSource>().pitch=1f;
				audioSource.PlayOneShot(botana);

			}
			// t is reset by each cursor move, so z is ignored for 11 frames after a move.
			if(Input.GetKeyDown("z")&&t>10){
				GetComponent<AudioSource>().pitch=1f;
				audioSource.PlayOneShot(botana);

				start.GetComponent<SpriteRenderer>().enabled=false;
				huku_a.GetComponent<SpriteRenderer>().enabled=false;
				huku_b.GetComponent<SpriteRenderer>().enabled=false;
				huku_c.GetComponent<SpriteRenderer>().enabled=false;
				t=0;
				// Starting from the menu overlay's 0.75, the fade in state 13 reaches 1 after 13
				// frames.
				kuroa = 0.75f;
				dankai=13;
			}
			break;

		case 13:
			kuroa=kuroa+0.02f;
			kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f, kuroa);
			if(kuroa>=1f){
				kuroa=1f;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
				title.GetComponent<SpriteRenderer>().enabled=false;
				dankai=15;
			}
			break;



		// Run setup, entered from the title and from a continue in state 102. After 11 frames it
		// resets the player, counters and wave state. con is left unchanged, so a continue replays
		// the same stage.
		case 15:
			t++;
			if(t>10){
				t=0;

				tra_za.localPosition=new Vector3(0f,0f,0f);
				tra_za.localRotation=Quaternion.Euler(new Vector3(0,0,0));
				// Player control and attack stay off until state 30 turns them on.
				zakuro.GetComponent<zakurosc>().sousa=false;
				zakuro.GetComponent<zakurosc>().kougeki=false;

				zakuro.GetComponent<zakurosc>().isyou=sentaku;
				zakuro.GetComponent<zakurosc>().patan=0;
				zakuro.GetComponent<zakurosc>().siten=false;
				sibou=false;

				conon=false;

				jikan=0;
				level=0;
				taosi=0;
				taosix=0;
				toujou=0;
				sitai=0;
				patang=0;
				// setuko is not parented to this object, so the child-destroying loops do not
				// remove it.
				Instantiate(setuko,transform.position+new Vector3(0f,5f,32f),Quaternion.Euler(new Vector3(0,180,0)));

				RenderSettings.skybox =m1;
				jimen.GetComponent<MeshRenderer>().material.color=new Color(1f, 1f, 1f, 0f);
				// Starts the fade-in in state 20 or 25 from full black.
				kuroa=1;

				// Stage 1 plays the intro: camera pattern 800, four enemies in a row, and the
				// jouge and skip sprites.
				if(con==1){
					//local
					kamera.GetComponent<kamerasc>().patan=800;
					int z=0;
					int hz=0;
					for(i=1;i<=4;i++){
						GameObject tekiA_0;
						tekiA_0=Instantiate(tekiA,transform.position,transform.rotation) as GameObject;
						tekiA_0.transform.parent=transform;
						// hz runs 0,5,10,15, giving x = -7.5,-2.5,2.5,7.5. z runs 0,1,2,0, and z/2
						// is integer division, giving depths 28,28,29,28.
						tekiA_0.GetComponent<Transform>().localPosition=new Vector3(-7.5f+hz,0f,28+z/2);
						tekiA_0.GetComponent<Transform>().localRotation=Quaternion.Euler(new Vector3(0,180,0));
						tekiA_0.GetComponent<Transform>().localScale=new Vector3(0.6f,0.6f,0.6f);
						tekiA_0.GetComponent<tekiAsc>().level=-100;

						tekiA_0.GetComponent<tekiAsc>().life=10f;
						tekiA_0.GetComponent<tekiAsc>().speed=0.4f;
						// syurui cycles 11,12,13,11 with z.
						tekiA_0.GetComponent<tekiAsc>().syurui=11+z;
						tekiA_0.GetComponent<tekiAsc>().tex=1;
						tekiA_0.GetComponent<tekiAsc>().moderu=1;
						tekiA_0.GetComponent<tekiAsc>().kan=12;

						z++;
						if(z==3){
							z=0;
						}
						hz=hz+5;
					}

					//joge a
					jouge.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
					jouge.GetComponent<SpriteRenderer>().enabled=true;
					skip.GetComponent<SpriteRenderer>().enabled=true;

					dankai=20;
				}else{
					kamera.GetComponent<kamerasc>().patan=9;
					dankai=25;
				}

			}
			break;

		// Fades in over 50 frames, then waits in state 21.
		case 20:
			kuroa=kuroa-0.02f;
			kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f, kuroa);
			if(kuroa<=0f){
				t=0;
				kuroa=0f;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
				dankai=21;
			}
			break;

		// Waits for the camera to report patan 850. Then, once only (t becomes 1), it starts BGM 1
		// and fades in tit_b. Within this state only a z press leaves.
		case 21:
			if(kamera.GetComponent<kamerasc>().patan==850&&t==0){
				t=1;
				bgm.GetComponent<bgmsc>().bgm=1;
				bgm.GetComponent<bgmsc>().narasu=true;
				tit_b.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
				tit_b.GetComponent<SpriteRenderer>().enabled=true;
				kuroa=0;
			}
			if(t!=0&&kuroa<1){
				kuroa=kuroa+0.02f; 
				tit_b.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, kuroa);
			}
			// Skip: jumps the camera to pattern 9 and starts the BGM only if the wait above had
			// not started it yet.
			if(Input.GetKeyDown("z")){
				kamera.GetComponent<kamerasc>().patan=9;
				jouge.GetComponent<SpriteRenderer>().enabled=false;
				skip.GetComponent<SpriteRenderer>().enabled=false;
				if(t==0){
					bgm.GetComponent<bgmsc>().bgm=1;
					bgm.GetComponent<bgmsc>().narasu=true;
				}
				tit_b.GetComponent<SpriteRenderer>().enabled=false;
				kuroa=1f;
				dankai=30;
			}
			break;

		// Performs the same cleanup as the skip in state 21 but leaves the camera and BGM alone.
		case 23:
			tit_b.GetComponent<SpriteRenderer>().enabled=false;
			jouge.GetComponent<SpriteRenderer>().enabled=false;
			skip.GetComponent<SpriteRenderer>().enabled=false;
			kuroa=1f;
			dankai=30;
			break;

		// Fade-in for stages other than 1. Stage 4 gets no BGM here because state 80 starts track
		// 2.
		case 25:
			kuroa=kuroa-0.02f;
			kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f, kuroa);
			if(kuroa<=0f){
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
				if(con!=4){
					bgm.GetComponent<bgmsc>().bgm=1;
					bgm.GetComponent<bgmsc>().narasu=true;
				}
				dankai=30;
			}
			break;

	


		// Death pause of 81 frames. Stage 1 shows game over; other stages open the continue prompt
		// with continue preselected.
		case 100:
			t++;
			if(t>80){
				t=0;
				if(con==1){
					go.GetComponent<SpriteRenderer>().enabled=true;
					kiri.GetComponent<SpriteRenderer>().enabled=false;
					suu1.GetComponent<SpriteRenderer>().enabled=false;
					suu2.GetComponent<SpriteRenderer>().enabled=false;
					suu3.GetComponent<SpriteRenderer>().enabled=false;
					dankai=110;
				}else{
					konte.GetComponent<SpriteRenderer>().enabled=true;
					maru_a.GetComponent<SpriteRenderer>().enabled=true;
					conon=true;
					dankai=101;
				}
			}
			break;

		// Either arrow toggles the cursor after t>10, repeating every 11 frames while held. z
		// needs no wait here.
		case 101:
			t++;
			if(t>10){
				if(Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.LeftArrow)){
					if(conon){
						maru_a.GetComponent<SpriteRenderer>().enabled=false;
						maru_b.GetComponent<SpriteRenderer>().enabled=true;
						conon=false;
					}else{
						maru_a.GetComponent<SpriteRenderer>().enabled=true;
						maru_b.GetComponent<SpriteRenderer>().enabled=false;
						conon=true;
					}
					t=0;
					GetComponent<AudioSource>().pitch=1f;
					audioSource.PlayOneShot(botana);
				}
			}
			if(Input.GetKeyDown("z")){
				kiri.GetComponent<SpriteRenderer>().enabled=false;
				suu1.GetComponent<SpriteRenderer>().enabled=false;
				suu2.GetComponent<SpriteRenderer>().enabled=false;
				suu3.GetComponent<SpriteRenderer>().enabled=false;
				// Continue fades out and restarts the stage; give up shows the game-over sprite
				// and moves to state 110.
				if(conon){
					kuroa=0;
					GetComponent<AudioSource>().pitch=1f;
					audioSource.PlayOneShot(botana);
					dankai=102;
				}else{
					konte.GetComponent<SpriteRenderer>().enabled=false;
					maru_a.GetComponent<SpriteRenderer>().enabled=false;
					maru_b.GetComponent<SpriteRenderer>().enabled=false;
					go.GetComponent<SpriteRenderer>().enabled=true;
					GetComponent<AudioSource>().pitch=1f;
					audioSource.PlayOneShot(botanb);
					dankai=110;
				}
			}
			break;

		// Fades to black over 50 frames, clears the prompt and HUD, sets the camera codes, then
		// returns to run setup in state 15.
		case 102:
			kuroa=kuroa+0.02f;
			kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f, kuroa);
			if(kuroa>=1f){
				t=0;
				kuroa=0;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
				konte.GetComponent<SpriteRenderer>().enabled=false;
				maru_a.GetComponent<SpriteRenderer>().enabled=false;
				maru_b.GetComponent<SpriteRenderer>().enabled=false;
				jouge.GetComponent<SpriteRenderer>().enabled=false;
				kiri.GetComponent<SpriteRenderer>().enabled=false;
				suu1.GetComponent<SpriteRenderer>().enabled=false;
				suu2.GetComponent<SpriteRenderer>().enabled=false;
				suu3.GetComponent<SpriteRenderer>().enabled=false;

				kamera.GetComponent<kamerasc>().patanb=10;
				kamera.GetComponent<kamerasc>().patan=902;
				dankai=15;
			}
			break;





		// Ending. At frame 10 it starts BGM 1 and swaps the HUD sprites. After 181 frames it
		// enables the ending image for sentaku at alpha 0.
		case 1000:
			t++;
			if(t==10){
				bgm.GetComponent<bgmsc>().bgm=1;
				bgm.GetComponent<bgmsc>().narasu=true;

				jouge.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
				jouge.GetComponent<SpriteRenderer>().enabled=true;
				sousa.GetComponent<SpriteRenderer>().enabled=false;
				batu.GetComponent<SpriteRenderer>().enabled=false;

			}
			if(t>180){
				t=0;

				if(sentaku==0){
					ed_a.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
					ed_a.GetComponent<SpriteRenderer>().enabled=true;

				}else if(sentaku==1){
					ed_b.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
					ed_b.GetComponent<SpriteRenderer>().enabled=true;
				}else if(sentaku==2){
					ed_c.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
					ed_c.GetComponent<SpriteRenderer>().enabled=true;
				}


				kuroa=0;

				dankai=1001;
			}
			break;

		// All three ed images get the same alpha, but only the one enabled in state 1000 shows.
		// The fade takes 50 frames, then owari appears.
		case 1001:
			kuroa=kuroa+0.02f;

			ed_a.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, kuroa);
			ed_b.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, kuroa);
			ed_c.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, kuroa);

			if(kuroa>=1f){

				ed_a.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
				ed_b.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);
				ed_c.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 1f);

				owari.GetComponent<SpriteRenderer>().enabled=true;

				t=0;
				dankai=1002;
			}
			break;

		// After 81 frames, z hides the HUD and ending sprites and shows ed01 with BGM 0.
		case 1002:
			t++;
			if(Input.GetKeyDown("z")&&t>80){

				t=0;

				kamera.GetComponent<kamerasc>().patan=0;

				kiri.GetComponent<SpriteRenderer>().enabled=false;
				suu1.GetComponent<SpriteRenderer>().enabled=false;
				suu2.GetComponent<SpriteRenderer>().enabled=false;
				suu3.GetComponent<SpriteRenderer>().enabled=false;
				lifewaku.GetComponent<SpriteRenderer>().enabled=false;
				life.GetComponent<SpriteRenderer>().enabled=false;

				ed_a.GetComponent<SpriteRenderer>().enabled=false;
				ed_b.GetComponent<SpriteRenderer>().enabled=false;
				ed_c.GetComponent<SpriteRenderer>().enabled=false;
				jouge.GetComponent<SpriteRenderer>().enabled=false;
				owari.GetComponent<SpriteRenderer>().enabled=false;

				ed01.GetComponent<SpriteRenderer>().enabled=true;

				bgm.GetComponent<bgmsc>().bgm=0;
				bgm.GetComponent<bgmsc>().narasu=true;

				// Unlocks from the count: taosi 85 with kakusi 0 gives 1; taosi 120 gives 2
				// whatever kakusi was. Neither check lowers kakusi.
				if(taosi>=70&&kakusi==0){
					kakusi=1;
				}

				if(taosi>=100){
					kakusi=2;
				}

				// urawaza is shown only when the third costume was used.
				if(sentaku==2){
					urawaza.GetComponent<SpriteRenderer>().enabled=true;
				}

				sentaku=0;

				dankai=1010;
			}
			break;




		// Leaves on z or after 121 frames, clears all enemies and returns to the title.
		case 1010:
			t++;
			if(Input.GetKeyDown("z")||t>120){
				// Destroy takes effect at the end of the frame, so the children still exist while
				// the loop walks them.
				foreach (Transform child in gameObject.transform)
				{
					Destroy(child.gameObject);
				}
				kamera.GetComponent<kamerasc>().patan=0;
				t=0;
				ed01.GetComponent<SpriteRenderer>().enabled=false;
				urawaza.GetComponent<SpriteRenderer>().enabled=false;
				title.GetComponent<SpriteRenderer>().enabled=true;
				start.GetComponent<SpriteRenderer>().enabled=true;
				kamera.GetComponent<kamerasc>().patanb=10;
				dankai=10;
			}
			break;

		// One-frame step so the logo state starts with fresh input.
		case 0:
			dankai=1;
			break;

		// Logo screen, left with z or after 81 frames.
		case 1:
			t++;
			if(Input.GetKeyDown("z")||t>80){
				t=0;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
				kamera.GetComponent<kamerasc>().patanb=10;
				start.GetComponent<SpriteRenderer>().enabled=true;
				rogo.GetComponent<SpriteRenderer>().enabled=false;
				dankai=10;
			}
			break;
			
		// Stage 4: spawns the boss at local (0,0,25) and BGM 2. Escorts follow on the next frame.
		case 80:
			GameObject tekiD_0;
			tekiD_0=Instantiate(bossD,transform.position,transform.rotation) as GameObject;
			tekiD_0.transform.parent=transform;
			tekiD_0.GetComponent<Transform>().localPosition=new Vector3(0,0,25f);
			tekiD_0.GetComponent<Transform>().localRotation=Quaternion.Euler(new Vector3(0,180,0));
			tekiD_0.GetComponent<Transform>().localScale=new Vector3(0.6f,0.6f,0.6f);

			bgm.GetComponent<bgmsc>().bgm=2;
			bgm.GetComponent<bgmsc>().narasu=true;


			dankai=81;
			break;

		// hy runs 0,6,12,18, giving x = -8,-2,4,10 at depth 25. syurui cycles 11,12,13,11.
		case 81:

			int y=0;
			int hy=0;
			for(i=1;i<=4;i++){
				GameObject tekiA_0;
				tekiA_0=Instantiate(tekiA,transform.position,transform.rotation) as GameObject;
				tekiA_0.transform.parent=transform;


				tekiA_0.GetComponent<Transform>().localPosition=new Vector3(-8+hy,0,25f);
				tekiA_0.GetComponent<Transform>().localRotation=Quaternion.Euler(new Vector3(0,180,0));
				tekiA_0.GetComponent<Transform>().localScale=new Vector3(0.6f,0.6f,0.6f);

				tekiA_0.GetComponent<tekiAsc>().level=-50;
				tekiA_0.GetComponent<tekiAsc>().life=10f;
				tekiA_0.GetComponent<tekiAsc>().speed=0.4f;
				tekiA_0.GetComponent<tekiAsc>().syurui=11+y;
				tekiA_0.GetComponent<tekiAsc>().tex=6;
				tekiA_0.GetComponent<tekiAsc>().moderu=3;
				tekiA_0.GetComponent<tekiAsc>().kan=12;


				// Only the third escort, y==2, gets otosu set.
				if(y==2){
					tekiA_0.GetComponent<tekiAsc>().otosu=true;

				}

				y++;							if(y==3){
					y=0;
				}
				hy=hy+6;
			}
			// Play resumes with patang 500 set in patang 0, which has no case in the inner switch,
			// so no waves spawn. Only the counter and death check run.
			dankai=90;
			break;



		// Game over. z is accepted after 11 frames.
		case 110:
			t++;
			if(Input.GetKeyDown("z")&&t>10){

				t=0;
				kuroa=0;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
				GetComponent<AudioSource>().pitch=1f;
				audioSource.PlayOneShot(botanb);

				dankai=111;
			}
			break;

		// Fades to black over 50 frames, resets to stage 1 and the first costume, and returns to
		// the title.
		case 111:
			kuroa=kuroa+0.02f;
			kuro.GetComponent<SpriteRenderer>().color=new Color(0f, 0f, 0f, kuroa);
			if(kuroa>=1f){

				t=0;
				kuroa=0;
				kuro.GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, 0f);
				con=1;

				jouge.GetComponent<SpriteRenderer>().enabled=false;
				go.GetComponent<SpriteRenderer>().enabled=false;
				title.GetComponent<SpriteRenderer>().enabled=true;
				start.GetComponent<SpriteRenderer>().enabled=true;
				kamera.GetComponent<kamerasc>().patanb=10;
				kamera.GetComponent<kamerasc>().patan=902;
				sentaku=0;
				dankai=10;
			}
			break;

		// Play starts after 6 frames. Only the ones digit is shown at first; the tens and hundreds
		// digits are preset to 0 and enabled later by the counter.
		case 30:
			t++;
			if(t>5){
				zakuro.GetComponent<zakurosc>().sousa=true;
				zakuro.GetComponent<zakurosc>().kougeki=true;
				kiri.GetComponent<SpriteRenderer>().enabled=true;
				suu1.GetComponent<SpriteRenderer>().sprite =s0;
				suu2.GetComponent<SpriteRenderer>().sprite =s0;
				suu3.GetComponent<SpriteRenderer>().sprite =s0;
				suu1.GetComponent<SpriteRenderer>().enabled =true;

				lifewaku.GetComponent<SpriteRenderer>().enabled=true;

				// Sets the life bar's full width.
				life.GetComponent<Transform>().localScale=new Vector3(1000f,100f,1f);
				life.GetComponent<SpriteRenderer>().enabled=true;
				sousa.GetComponent<SpriteRenderer>().enabled=true;
				dankai=90;
			}
			break;
			

		// Play. The inner switch runs waves, then the counter redraw and death check run every
		// frame.
		case 90:
			switch(patang){
			case 10:
				Vector3 zakuropos=zakuro.transform.position;
				// This file never raises sitai, so each spawn here depends on sitai being raised
				// through its public field.
				if(sitai>0){
					sitai--;
					toujou++;
					// The upper bound is exclusive, so rand is 0 to 35 and the rand==0 branch has
					// a 1 in 36 chance.
					int rand=Random.Range(0,36);
					
					GameObject tekia;
					tekia=Instantiate(tekiA,transform.position,transform.rotation) as GameObject;
					tekia.transform.parent=transform;
					tekia.GetComponent<Transform>().localScale=new Vector3(0.5f,0.5f,0.5f);
					
					if(rand==0){
						// Takes the bearing of (-x,-z) from the player's world position. The spawn
						// lands 30 units from the local origin along it, with no player offset
						// added, unlike the other branch.
						kaku= Mathf.Atan2(-zakuropos.x, -zakuropos.z) * Mathf.Rad2Deg;
						xxx = 30 * Mathf.Sin(Mathf.Deg2Rad * kaku);
						zzz = 30 * Mathf.Cos(Mathf.Deg2Rad * kaku);
					}else{
						// rand 1..35 gives a bearing of 10..350 degrees in steps of 10. The spawn
						// is on a ring of radius 30 centred on the player's local position.
						kaku=rand*10;
						xxx = 30 * Mathf.Sin(Mathf.Deg2Rad * kaku)+tra_za.localPosition.x;
						zzz = 30 * Mathf.Cos(Mathf.Deg2Rad * kaku)+tra_za.localPosition.z;
					}
					
					tekia.GetComponent<Transform>().localPosition=new Vector3(xxx,0,zzz);
					
					// The assigned level cycles 0,1,2,3,0 across spawns.
					tekia.GetComponent<tekiAsc>().level=level;
					level++;
					if(level>=4){
						level=0;
					}
					
					// rand%3 keeps syurui within 11..13.
					tekia.GetComponent<tekiAsc>().syurui=rand%3+11;

					// toujou is already incremented, so the first spawn of a wave has 1. Stage 1:
					// spawns 1-8 are weak, 9-20 alternate, even ones weak and odd ones 40 life,
					// spawn 21 alone is strong with 150 life, and later ones get 30 life.
					if(con==1){
						if(toujou<=8){

							tekia.GetComponent<tekiAsc>().life=10f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=1;
							tekia.GetComponent<tekiAsc>().kan=12;
						}else if(toujou>8&&toujou<=20&&toujou%2==0){
							tekia.GetComponent<tekiAsc>().life=10f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=1;
							tekia.GetComponent<tekiAsc>().kan=12;
						}else if(toujou>8&&toujou<=20&&toujou%2==1){
							tekia.GetComponent<tekiAsc>().life=40f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=2;
							tekia.GetComponent<tekiAsc>().kan=10;
						}else if(toujou==21){
							tekia.GetComponent<tekiAsc>().life=150f;
							tekia.GetComponent<tekiAsc>().speed=0.4f;
							tekia.GetComponent<tekiAsc>().moderu=3;
							tekia.GetComponent<tekiAsc>().tex=6;
							tekia.GetComponent<tekiAsc>().kan=5;
							tekia.GetComponent<Transform>().localScale=new Vector3(0.55f,0.55f,0.55f);

						}else if(toujou>21){
							tekia.GetComponent<tekiAsc>().life=30f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=2;
							tekia.GetComponent<tekiAsc>().kan=10;
						}
					}else if(con==2){
						if(toujou<=8){

							tekia.GetComponent<tekiAsc>().life=10f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=1;
							tekia.GetComponent<tekiAsc>().kan=12;
						}else if(toujou>8&&toujou<=20&&toujou%2==0){
							tekia.GetComponent<tekiAsc>().life=60f;
							tekia.GetComponent<tekiAsc>().speed=0.3f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=3;
							tekia.GetComponent<tekiAsc>().kan=8;
						}else if(toujou>8&&toujou<=20&&toujou%2==1){
							tekia.GetComponent<tekiAsc>().life=40f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=2;
							tekia.GetComponent<tekiAsc>().kan=10;
						}else if(toujou==21||toujou==22){
							tekia.GetComponent<tekiAsc>().life=120f;
							tekia.GetComponent<tekiAsc>().speed=0.4f;
							tekia.GetComponent<tekiAsc>().moderu=3;
							tekia.GetComponent<tekiAsc>().tex=6;
							tekia.GetComponent<tekiAsc>().kan=5;
							tekia.GetComponent<Transform>().localScale=new Vector3(0.55f,0.55f,0.55f);

						}else if(toujou>22){
							tekia.GetComponent<tekiAsc>().life=30f;
							tekia.GetComponent<tekiAsc>().speed=0.2f;
							tekia.GetComponent<tekiAsc>().moderu=1;
							tekia.GetComponent<tekiAsc>().tex=2;
							tekia.GetComponent<tekiAsc>().kan=10;
						}
					}else if(con==3){

						if(toujou<=8){

						tekia.GetComponent<tekiAsc>().life=40f;
						tekia.GetComponent<tekiAsc>().speed=0.4f;
						tekia.GetComponent<tekiAsc>().moderu=2;
						tekia.GetComponent<tekiAsc>().tex=4;
						tekia.GetComponent<tekiAsc>().kan=10;
						tekia.GetComponent<Transform>().localScale=new Vector3(0.55f,0.55f,0.55f);

							}else if(toujou>8&&toujou<=15&&toujou%2==0){

								tekia.GetComponent<tekiAsc>().life=60f;
								tekia.GetComponent<tekiAsc>().speed=0.2f;
								tekia.GetComponent<tekiAsc>().moderu=1;
								tekia.GetComponent<tekiAsc>().tex=3;
								tekia.GetComponent<tekiAsc>().kan=8;

							}else if(toujou>8&&toujou<=15&&toujou%2==1){

								tekia.GetComponent<tekiAsc>().life=40f;
								tekia.GetComponent<tekiAsc>().speed=0.5f;
								tekia.GetComponent<tekiAsc>().moderu=2;
								tekia.GetComponent<tekiAsc>().tex=4;
								tekia.GetComponent<tekiAsc>().kan=10;
								tekia.GetComponent<Transform>().localScale=new Vector3(0.55f,0.55f,0.55f);

							}else if(toujou>15&&toujou<=19){

								tekia.GetComponent<tekiAsc>().life=100f;
								tekia.GetComponent<tekiAsc>().speed=0.4f;
								tekia.GetComponent<tekiAsc>().moderu=3;
								tekia.GetComponent<tekiAsc>().tex=6;
								tekia.GetComponent<tekiAsc>().kan=5;
								tekia.GetComponent<Transform>().localScale=new Vector3(0.55f,0.55f,0.55f);

							}else if(toujou>19){

								tekia.GetComponent<tekiAsc>().life=60f;
								tekia.GetComponent<tekiAsc>().speed=0.45f;
								tekia.GetComponent<tekiAsc>().moderu=2;
								tekia.GetComponent<tekiAsc>().tex=5;
								tekia.GetComponent<tekiAsc>().kan=10;

							}
					}

					// Spawns 10, 20 and 30 get otosu set.
					if(toujou%10==0){
						tekia.GetComponent<tekiAsc>().otosu=true;
					}
				}
				jikan++;
				// The wave ends at 30 spawns or 2400 frames for stages 1-2, and at 32 or 2880 for
				// stage 3. Clearing sitai drops any spawns still queued.
				if(con<=2){
					if(toujou>=30||jikan>2400){
						jikan=0;
						toujou=0;
						sitai=0;
						patang=11;
					}
				}else {
					if(toujou>=32||jikan>2880){
						jikan=0;
						toujou=0;
						sitai=0;
						patang=11;
					}
				}
				break;

			// Setting patang first makes this run once. Each stage gets its own camera pattern;
			// stage 4 gets none here.
			case 11:
				patang=10000;
				if(con==1){
					kamera.GetComponent<kamerasc>().patan=30;
				}

				if(con==2){
					kamera.GetComponent<kamerasc>().patan=35;
				}
				
				if(con==3){
					kamera.GetComponent<kamerasc>().patan=40;
				}
				break;
			// Wave setup. Stage 1 starts spawning at once; stages 2-3 first place four 30-life
			// enemies at x = -22.5,-7.5,7.5,22.5 and depth 35.
			case 0:

				if(con==1){

					patang=10;
				}else if(con==2||con==3){

					//local
					int z=0;
					int hz=0;
					for(i=1;i<=4;i++){
						GameObject tekiA_0;
						tekiA_0=Instantiate(tekiA,transform.position,transform.rotation) as GameObject;
						tekiA_0.transform.parent=transform;
						tekiA_0.GetComponent<Transform>().localPosition=new Vector3(-22.5f+hz,0,35f);
						tekiA_0.GetComponent<Transform>().localRotation=Quaternion.Euler(new Vector3(0,180,0));
						tekiA_0.GetComponent<Transform>().localScale=new Vector3(0.5f,0.5f,0.5f);
						tekiA_0.GetComponent<tekiAsc>().level=0;

						tekiA_0.GetComponent<tekiAsc>().life=30f;
						tekiA_0.GetComponent<tekiAsc>().speed=0.2f;
						tekiA_0.GetComponent<tekiAsc>().syurui=11+z;
						tekiA_0.GetComponent<tekiAsc>().tex=2;
						tekiA_0.GetComponent<tekiAsc>().moderu=1;
						tekiA_0.GetComponent<tekiAsc>().kan=12;

						// The third enemy gets otosu set only when taosi is nonzero at setup.
						if(taosi!=0&&z==2){
							tekiA_0.GetComponent<tekiAsc>().otosu=true;
						}

						z++;
						if(z==3){
							z=0;
						}
						hz=hz+15;
					}
					patang=10;

				}else if(con==4){
					
					dankai=80;
					patang=500;
				}

				break;
				
			}
			// Digits for taosi 347: a=7, b=4, c=3. Above 999 the thousands are dropped, so 1234
			// shows 234. A negative value gives negative digits, which match no branch and leave
			// the sprite unchanged.
			if (taosi!=taosix){
				
				int a =taosi%10;
				int b =taosi/10%10;
				int c =taosi/100%10;
				
				if(a==0){
					suu1s.sprite =s0;
				}else if(a==1){
					suu1s.sprite =s1;
				}else if(a==2){
					suu1s.sprite =s2;
				}else if(a==3){
					suu1s.sprite =s3;
				}else if(a==4){
					suu1s.sprite =s4;
				}else if(a==5){
					suu1s.sprite =s5;
				}else if(a==6){
					suu1s.sprite =s6;
				}else if(a==7){
					suu1s.sprite =s7;
				}else if(a==8){
					suu1s.sprite =s8;
				}else if(a==9){
					suu1s.sprite =s9;
				}
				
				if(b==0){
					suu2s.sprite =s0;
				}else if(b==1){
					suu2s.sprite =s1;
				}else if(b==2){
					suu2s.sprite =s2;
				}else if(b==3){
					suu2s.sprite =s3;
				}else if(b==4){
					suu2s.sprite =s4;
				}else if(b==5){
					suu2s.sprite =s5;
				}else if(b==6){
					suu2s.sprite =s6;
				}else if(b==7){
					suu2s.sprite =s7;
				}else if(b==8){
					suu2s.sprite =s8;
				}else if(b==9){
					suu2s.sprite =s9;
				}
				
				if(c==0){
					suu3s.sprite =s0;
				}else if(c==1){
					suu3s.sprite =s1;
				}else if(c==2){
					suu3s.sprite =s2;
				}else if(c==3){
					suu3s.sprite =s3;
				}else if(c==4){
					suu3s.sprite =s4;
				}else if(c==5){
					suu3s.sprite =s5;
				}else if(c==6){
					suu3s.sprite =s6;
				}else if(c==7){
					suu3s.sprite =s7;
				}else if(c==8){
					suu3s.sprite =s8;
				}else if(c==9){
					suu3s.sprite =s9;
				}
				
				// Each higher digit is enabled the first time the count crosses 10 or 100; nothing
				// in this state hides it again.
				if(taosi>=10&&taosix<10){
					suu2.GetComponent<SpriteRenderer>().enabled =true;
				}
				
				if(taosi>=100&&taosix<100){
					suu3.GetComponent<SpriteRenderer>().enabled =true;
				}
				
				taosix=taosi;
			}

			// Death clears all enemies and the HUD, plays the explosion at half pitch, switches to
			// BGM 0, and enters the pause in state 100. sibou stays true there but is checked only
			// in this state.
			if(sibou){

				foreach (Transform child in gameObject.transform)
				{
					Destroy(child.gameObject);
				}

				kamera.GetComponent<kamerasc>().patan=900;

				GetComponent<AudioSource>().pitch=0.5f;
				audioSource.PlayOneShot(baku);

				jouge.GetComponent<SpriteRenderer>().enabled=true;
				sousa.GetComponent<SpriteRenderer>().enabled=false;
				batu.GetComponent<SpriteRenderer>().enabled=false;

				lifewaku.GetComponent<SpriteRenderer>().enabled=false;
				life.GetComponent<SpriteRenderer>().enabled=false;

				bgm.GetComponent<bgmsc>().bgm=0;
				bgm.GetComponent<bgmsc>().narasu=true;


				t=0;

				dankai=100;
			}

			break;
		}
	}
}
