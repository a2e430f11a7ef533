/*
 * Drives one enemy through a per-frame state machine held in patan. A setup state picks its mesh
 * and texture, and optional waiting states hold it until a meinsc or bossDsc value is reached; it
 * then closes on the object found as zakuro, circles in close and swings a spawned sword.
 * OnTriggerStay is the only place that lowers life or enters the hit state 80, which Update turns
 * into a knockback or into one of two death sequences ending in Destroy. After the main switch,
 * two counters run in every state: ts pushes the enemy off another teki, and nige starts a
 * 200-frame retreat once meinsc.patang equals 10000. All movement and timers count frames, not
 * seconds.
 */
using UnityEngine;

/// <summary>
/// Expects an AudioSource, Animator, BoxCollider and ParticleSystem on the same object, and a
/// SkinnedMeshRenderer on tekiA_cube.
/// </summary>
public class tekiAsc : MonoBehaviour {
  
  //サウンド読み込み------------------------------------------------------
	public AudioClip ken_a;
	public AudioClip dame;
	public AudioClip sini;
	public AudioClip sini_b;
	public AudioClip sinikeri;
  AudioSource audioSource;
  //-------------------------------------------------------------------------
	
	public bool kou = true;
	
	/// <summary>
	/// Frame counter shared by state 31 (frames near zakuro) and state 35 (frames into the swing);
	/// the transitions into 31 and 35 reset it to 0.
	/// </summary>
	int ta;
	/// <summary>
	/// Death timer for state 100; the kick death enters with it at 60 instead of 0, so the fade
	/// starts after 6 frames instead of 66.
	/// </summary>
	int td;
	public int ts;	//攻撃されたかどうか判断する数値　1で攻撃された
	/// <summary>
	/// Frames spent in nige phase 20; past 200 the enemy is destroyed.
	/// </summary>
	public int tn;
	/// <summary>
	/// With the default 12, the swing starts on the 13th frame counted within 2.5 of zakuro in
	/// state 31.
	/// </summary>
	public int kan = 12;	//剣攻撃が発動するまでの時間
	
	/// <summary>
	/// Current state of the Update switch: 0 is setup, 4 and 5 wait, 10/20/30/31/35 chase and
	/// attack, 80/85/90/100 handle hits and death, 1000 is retreat. Values below 10 also block
	/// every hit in OnTriggerStay.
	/// </summary>
	public int patan;
	/// <summary>
	/// Retreat phase, advanced 0 → 10 → 20 by the second switch in Update.
	/// </summary>
	public int nige;
	public int ani;
	/// <summary>
	/// Animator value for the stance used in states 30 to 35; it also picks the sword pose (11, 12,
	/// 13) in state 35, and 13 never spawns tiefe on death.
	/// </summary>
	public int syurui;
	
	/// <summary>
	/// Read only in setup: 1 to 6 choose a texture, any other value leaves the material's texture
	/// unchanged.
	/// </summary>
	public int tex;	//敵のテクスチャ変更
	public Texture texa;
	public Texture texb;
	public Texture texc;
	public Texture texda;
	public Texture texdb;
	public Texture texe;
	
	/// <summary>
	/// Read only in setup: 1 to 3 choose a mesh, any other value keeps the current one.
	/// </summary>
	public int moderu;	//敵の姿を決める
	public Mesh moderua;
	public Mesh moderub;
	public Mesh moderuc;
	
	public GameObject onigiri;	//イベント中のみ
	public bool otosu;	//フィールドマップのみ　TRUEでおにぎりを落とします
	public GameObject mein;
	public GameObject zakuro;
	public GameObject tekiA_cube;
	/// <summary>
	/// Distance moved per frame in states 10, 20 and 30, and a quarter of it in 31; leaving 20 or
	/// 31 for the long chase resets it to 0.4.
	/// </summary>
	public float speed;
	private float rolly;
	private float kaku;	//後ろに下がる時参照用の値
	private float kyori;	//あいて(主人公)との距離
	private float kakus;	//攻撃を受けた際の吹き飛び方角
	public GameObject ken_A;	//剣を叩く攻撃
	public GameObject gekiZ;	//剣を持たせる
	private int tda;	//赤い剣に攻撃を受けた時の記憶
	private int tdb;	//青い剣に攻撃を受けた時の記憶
	public int tdk;	//謎の力で吹き飛ばされた際の記憶
	/// <summary>
	/// Yaw for the knockback pushes in state 85 and the kick death slide in state 90; for the slide
	/// it is captured once at death from zakurosc.kaku.
	/// </summary>
	private float kakua;
  public GameObject kiriefe;
  public GameObject tiefe;
  /// <summary>
  /// Selects the setup path (-100, -50), the offset point chased in states 30 and 31 (0 to 3), and
  /// how long the ts push lasts (thresholds 50 and 100).
  /// </summary>
  public int level;
  public GameObject boss;
  public Transform tra;
  public Animator anime;
  /// <summary>
  /// Hits subtract 10 or 30; state 80 treats 0 or below as death.
  /// </summary>
  public float life = 100f;
	// Use this for initialization
	void Start () {
    audioSource = GetComponent<AudioSource>();
    // Both are looked up by name here, replacing anything set in the inspector; Update reads them
    // from the first frame on.
    mein = GameObject.Find("mein");
    zakuro =GameObject.Find("zakuro");
    tra = GetComponent<Transform>();
    anime = GetComponent<Animator>();
    //ボスを定義
    if(level == -50){
      // Only a level -50 enemy gets boss, and only that level reads bossDsc, in state 5 and on
      // death.
      boss = GameObject.Find("bossD(Clone)");
    }
	}
	
	// Update is called once per frame
	void Update () {
    // Positions are read once here, so every state works from where the enemy and zakuro stood
    // before this frame's moves.
    var mypos = transform.position;
    var zakuropos = zakuro.transform.position;
    switch(patan){
      case 0:
        switch(moderu){
          case 1:
            tekiA_cube.GetComponent<SkinnedMeshRenderer>().sharedMesh = moderua;
          break;
          
          case 2:
            tekiA_cube.GetComponent<SkinnedMeshRenderer>().sharedMesh = moderub;
          break;
          
          case 3:
            tekiA_cube.GetComponent<SkinnedMeshRenderer>().sharedMesh = moderuc;
          break;
        }
        
        switch(tex){
          case 1:
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = texa;
          break;
          
          case 2:
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = texb;
          break;
          
          case 3:
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = texc;
          break; 
          
          case 4:
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = texda;
          break;
          
          case 5:
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = texdb;
          break;
          
          case 6:
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = texe;
          break;          
        }
        
        tekiA_cube.GetComponent<SkinnedMeshRenderer> ().enabled = true;
        
        // A level -100 enemy waits in state 4 and a -50 one in state 5; every other level starts
        // chasing in state 10 at once.
        if(level == -100){
          anime.SetInteger("ani",syurui);
          patan = 4;
        
        }else if(level == -50){
          anime.SetInteger("ani",10);
          patan = 5;
        
        }else{
          patan = 10;
        
        }
      break;
      
      case 4:
        // Waits until dankai equals exactly 90, then resets the animator value to 0 and starts the
        // chase.
        if(mein.GetComponent<meinsc>().dankai == 90){
          anime.SetInteger("ani",0);
          patan = 10;
        }
      break;
      
      case 5:
        if(boss.GetComponent<bossDsc>().patan >=15){
          anime.SetInteger("ani",0);
          patan = 10;
        }
      break;
      
      case 30://カクカク系
        // Atan2(dx, dz) gives the yaw in degrees from +z toward +x, matching Unity's y rotation;
        // with zakuro 10 units along +x it is 90, and the sin/cos step becomes (speed, 0, 0).
        // Distance is measured on the x-z plane only.
        rolly = Mathf.Atan2(zakuropos.x - mypos.x,zakuropos.z - mypos.z)*(180/Mathf.PI);
        tra.localRotation = Quaternion.Euler(new Vector3 (0,rolly,0));
        kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z,2)+Mathf.Pow(zakuropos.x - mypos.x,2));
        // Beyond 8 the enemy heads for a point offset from zakuro by level, e.g. level 3 aims at
        // (x-6, z-2) from zakuro; at exactly 8 it neither moves nor switches.
        if(kyori > 8){
          var xs = 0.0f;
          var zs = 0.0f;
          if(level == 0){
            xs = zakuropos.x+6;
            zs = zakuropos.z+1;
          
          }else if(level == 1){
            xs = zakuropos.x+3;
            zs = zakuropos.z-4;
            
          }else if(level == 2){
            xs = zakuropos.x+4;
            zs = zakuropos.z-1;
            
          }else if(level == 3){
            xs = zakuropos.x-6;
            zs = zakuropos.z-2;
            
          }else{
            xs = zakuropos.x;
            zs = zakuropos.z;
          }
          
          kaku = Mathf.Atan2(xs - mypos.x,zs - mypos.z)*(180/Mathf.PI);
          
          tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kaku * Mathf.PI / 180) * speed,0,Mathf.Cos(kaku * Mathf.PI / 180) * speed));
        }
        
        // Inside 8 it takes its syurui stance and enters the close-range state with ta cleared.
        if(kyori < 8){
          ta = 0;
          ani = syurui;
          anime.SetInteger("ani",ani);
          patan = 31;
        }
      break;
      
      case 31:
        rolly = Mathf.Atan2(zakuropos.x - mypos.x,zakuropos.z - mypos.z)*(180/Mathf.PI);
        tra.localRotation = Quaternion.Euler(new Vector3 (0,rolly,0));
        kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z,2)+Mathf.Pow(zakuropos.x - mypos.x,2));
        // Above 4 it uses nearer offsets than state 30 and moves at a quarter of speed.
        if(kyori>4){
          var xs = 0.0f;
          var zs = 0.0f;
          if(level == 0){
            xs = zakuropos.x;
            zs = zakuropos.z + 2.5f;
            
          }else if(level == 1){
            xs = zakuropos.x - 1;
            zs = zakuropos.z-2.5f;
            
          }else if(level == 2){
            xs = zakuropos.x+4;
            zs = zakuropos.z;
            
          }else if(level == 3){
            xs = zakuropos.x-4;
            zs = zakuropos.z-1;
            
          }else{
            xs = zakuropos.x;
            zs = zakuropos.z;
          }
          
          kaku = Mathf.Atan2(xs - mypos.x,zs - mypos.z)*(180/Mathf.PI);
          
          tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kaku * Mathf.PI / 180) * (speed/4),0,Mathf.Cos(kaku * Mathf.PI / 180)* (speed/4)));
        }
        
        // Between 2 and 4 it steps straight toward zakuro at speed/4; at 2 or less it stops
        // moving.
        if(kyori > 2 && kyori <=4){
          tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * (speed/4),0,Mathf.Cos(rolly * Mathf.PI / 180)* (speed/4)));
        }
        
        // ta is not cleared when zakuro steps back beyond 2.5, so short approaches add up; only
        // drifting past 10 resets it.
        if(kyori <= 2.5){
          ta = ta+1;
        }
        
        if(ta > kan){
          ta = 0;
          ani = 20;
          anime.SetInteger("ani",ani);
          patan = 35;
        }
        
        // Drifting past 10 returns to the long-range chase at speed 0.4.
        if(kyori > 10){
          ta = 0;
          speed = 0.4f;
          ani = 0;
          anime.SetInteger("ani",ani);
          patan = 30;
        }
      break; 
      
      case 35:
        // The swing lasts 41 frames: the sword appears at ta 5, is destroyed at ta 15, and at ta
        // 41 the enemy returns to state 31.
        ta = ta+1;
        if(ta > 40){
          ta = 0;
          ani = syurui;
          anime.SetInteger("ani",ani);
          patan = 31;
        }
        if(ta == 5){
          GetComponent<AudioSource>().pitch = 1.2f;
          audioSource.PlayOneShot(ken_a);
          
          // The sword is parented to the enemy and posed by syurui; other syurui values keep the
          // spawn position and rotation.
          var kenE = (GameObject)Instantiate(ken_A, transform.position, transform.rotation);
          kenE.transform.parent = transform;
          if(syurui == 11){
            kenE.GetComponent<Transform>().localPosition = new Vector3(0.5f, 1.5f, 0.5f);
            kenE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(77,-90,-90));
            kenE.GetComponent<Transform>().localScale = new Vector3(8,8,8);
            
          }else if(syurui == 12){
            kenE.GetComponent<Transform>().localPosition = new Vector3(0.0f, 3.0f, 1.1f);
            kenE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(300,130,115));
            kenE.GetComponent<Transform>().localScale = new Vector3(8,8,8);
            
          }else if(syurui == 13){
            kenE.GetComponent<Transform>().localPosition = new Vector3(0.2f, 2.5f, 0.3f);
            kenE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0,-90,20));
            kenE.GetComponent<Transform>().localScale = new Vector3(8,8,8);
          }
          // gekiZ is fetched by the name the clone gets, and is what ta 15 or a hit in state 80
          // destroys.
          gekiZ = transform.FindChild("ken_A(Clone)").gameObject;
        }
        if(ta == 15){
          Destroy(gekiZ.gameObject);
        }
      break;
      
      case 10:
        rolly = Mathf.Atan2(zakuropos.x - mypos.x,zakuropos.z - mypos.z)*(180/Mathf.PI);
        
        tra.localRotation = Quaternion.Euler(new Vector3 (0,rolly,0));
        tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * speed,0,Mathf.Cos(rolly * Mathf.PI / 180)* speed));
        
        // Within 13 of zakuro it switches to the backing-off state with animator value 10.
        if(Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z,2)+Mathf.Pow(zakuropos.x - mypos.x,2)) < 13){
          ani = 10;
          anime.SetInteger("ani",ani);
          patan = 20;
        }
      break;
      
      case 20://つっかけ系
        rolly = Mathf.Atan2(zakuropos.x - mypos.x,zakuropos.z - mypos.z)*(180/Mathf.PI);
        tra.localRotation = Quaternion.Euler(new Vector3 (0,rolly,0));
        kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z,2)+Mathf.Pow(zakuropos.x - mypos.x,2));
        // Within 13 it steps away from zakuro and past 18 it returns to state 10; with kou true
        // the check below overrides both, so this state hands off to 30 in the same frame.
        if(kyori < 13){
          tra.localPosition = tra.localPosition-(new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * speed,0,Mathf.Cos(rolly * Mathf.PI / 180)* speed));
        }
        
        if(kyori > 18){
          ta = 0;
          speed = 0.4f;
          ani = 0;
          anime.SetInteger("ani",ani);
          patan = 10;
        }
        
        if(kou == true){
          patan = 30;
        }
      break;
      
      case 80:
        if(gekiZ != null){
          Destroy(gekiZ.gameObject);
        }
        
        //アワ
        GetComponent<ParticleSystem>().Play();
        // The Vector4 converts to the Color (1.5, 1, 1, 1), a red-boosted tint kept until the
        // knockback ends or replaced on death.
        tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color =  new Vector4(1.5f, 1f, 1f, 1f);
         
        // Above 0 life the hit becomes a knockback in state 85; otherwise the kill is counted on
        // meinsc, and on bossDsc for level -50, and a death path is chosen.
        if(life > 0){
          GetComponent<AudioSource>().pitch = 1.5f;
          audioSource.PlayOneShot(dame);
          ani = 30;
          anime.SetInteger("ani",ani);
          patan = 85;
        }else{
          mein.GetComponent<meinsc>().taosi = mein.GetComponent<meinsc>().taosi+1;
          mein.GetComponent<meinsc>().sitai = mein.GetComponent<meinsc>().sitai+1;
          if(level == -50){
            boss.GetComponent<bossDsc>().taosi++;
          }
          ta = 0;
          td = 0;
          // Turning off the BoxCollider stops its trigger contacts, so OnTriggerStay cannot hit
          // the dead enemy through it.
          GetComponent<BoxCollider>().enabled = false;
          tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color =  new Vector4(1.8f, 1.6f, 1.5f, 1f);
           
          // A kick guard still set at death chooses the sliding kick death, with zakurosc.kaku
          // read now as the slide direction.
          if(tdk >= 1){
            GetComponent<AudioSource>().pitch = 1.5f;
            audioSource.PlayOneShot(sinikeri);
            ani = 60;
            anime.SetInteger("ani",ani);
            kakua = zakuro.GetComponent<zakurosc>().kaku;
            patan = 90;
          }else{
            ani = 50;
            anime.SetInteger("ani",ani);
            
            var kiriE = (GameObject)Instantiate(kiriefe, transform.position, transform.rotation);
            // The effect is still a root object here, so this local position is its world position
            // (1.5 up, 0.5 toward -z); parenting afterwards keeps that placement.
            kiriE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, mypos.y + 1.5f, mypos.z-0.5f);
            kiriE.transform.parent = transform;
            // rand sets the effect's start rotation, the sound (below 60 plays sini_b at pitch 1
            // to 1.3, e.g. rand 40 gives 1.2) and whether tiefe appears (above 90).
            float rand = Random.Range(0f, 180f);
            kiriE.GetComponent<ParticleSystem>().startRotation = rand;
            
            if(rand < 60){
              GetComponent<AudioSource>().pitch = (1 + rand/200);
              audioSource.PlayOneShot(sini_b);
            }else{
              GetComponent<AudioSource>().pitch = 1;
              audioSource.PlayOneShot(sini);
            }
            
            //日の丸
            if(rand > 90 && syurui != 13){
              var tiE = (GameObject)Instantiate(tiefe, transform.position, transform.rotation);
              tiE.transform.parent = transform;
              tiE.GetComponent<Transform>().localPosition = new Vector3(0.0f, 4.0f, 0.0f);
              int katamuki = 1;
              // The whole part of rand picks the tilt: odd gives -60 (katamuki = 1), even -120.
              if((int)rand%2 == 0){
                katamuki = -1;
              }
              tiE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(-90+30*katamuki,90,-90));
            }
            patan = 100;
          }
        }
      break;
      
      case 85:
        // Each guard set by OnTriggerStay advances its own push: a red-sword hit slides 0.3 a
        // frame along zakurosc.kaku for 5 frames (tda 2 to 6).
        if(tda >= 1){ 
          tda = tda+1;
          kakua = zakuro.GetComponent<zakurosc>().kaku;
          tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.3f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * 0.3f));
          if(tda > 5){
            ani = syurui;
            anime.SetInteger("ani",ani);
            
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color =  new Vector4(1, 1, 1, 1f);
             
            tda = 0; tdb = 0; tdk = 0;
            patan = 30;
          }
        }
        
        // A blue-sword hit backs 0.4 a frame straight away from zakuro for 8 frames.
        if(tdb >= 1){
          tdb = tdb+1;
          
          kakua = Mathf.Atan2(zakuropos.x - mypos.x,zakuropos.z - mypos.z)*(180/Mathf.PI);
          
          tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * -0.4f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * -0.4f));
          if(tdb > 8){
            ani = syurui;
            anime.SetInteger("ani",ani);
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color =  new Vector4(1, 1, 1, 1f);
             
            tda = 0; tdb = 0; tdk = 0;
            patan = 30;
          }
        }
        
        // A kick slides 0.5 a frame along zakurosc.kaku for 15 frames; whichever push ends first
        // clears all three guards and the tint, ending the others with it.
        if(tdk >= 1){
          tdk = tdk+1;
          kakua = zakuro.GetComponent<zakurosc>().kaku;
          tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.5f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f));
          if(tdk > 15){
            ani = syurui;
            anime.SetInteger("ani",ani);
            tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color =  new Vector4(1, 1, 1, 1f);
            
            tda = 0; tdb = 0; tdk = 0;
            patan = 30;
          }
        }
      break;
      
      case 90:
        // Counts on from tdk's value at death; from 1 that is 45 frames of 0.5-unit moves along
        // the saved angle.
        tdk = tdk+1;
        tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.5f, 0, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f));
        if(tdk > 45){
          tdk = 0;
          // Setting td to 60 enters state 100 just below its fade threshold of 65.
          td = 60;
          patan = 100;
        }
      break;
      
      case 100:
        td = td+1;
        // After a normal death, td 66 to 116 gives 51 darkening steps of 0.03, taking the (1.8,
        // 1.6, 1.5) tint down by 1.53 per channel before the object is destroyed at td 116.
        if(td > 65){
          tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color = tekiA_cube.GetComponent<SkinnedMeshRenderer> ().material.color - new Color(0.03f, 0.03f, 0.03f, 0);
        }
        
        if(td > 115){
          if(otosu == true){
            // The dropped object is parented under mein and placed with the enemy's x and z and y
            // 0 as local coordinates.
            onigiri = (GameObject)Instantiate(onigiri, transform.position, transform.rotation);
            onigiri.transform.parent = mein.transform;
            onigiri.GetComponent<Transform>().localPosition = new Vector3(mypos.x, 0.0f, mypos.z);
            onigiri.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(270,55,0));
            onigiri.GetComponent<Transform>().localScale = new Vector3(0.5f,0.5f,0.5f);
          }
          Destroy(gameObject);
        }
      break;
      
		  case 1000:
        // A retreating enemy faces zakuro and backs off 0.5 a frame; one with life 0 or below
        // stays put until nige destroys it.
        if(life > 0){
          rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * (180 / Mathf.PI);
          
          tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
          tra.localPosition = tra.localPosition + (new Vector3(Mathf.Sin(rolly * Mathf.PI / 180) * -0.5f, 0, Mathf.Cos(rolly * Mathf.PI / 180) * -0.5f));

        }
			break;
		}
		
		// Runs in every state: pushes along kakus, away from the touching teki, by 0.3 on x and
		// 0.2 on z per frame. It lasts 5 frames, 10 from level 50 and 17 from level 100, and
		// negative levels get 5; overlap keeps restarting it.
		if(ts >= 1){
      ts = ts+1;
      tra.localPosition = tra.localPosition+(new Vector3(Mathf.Sin(kakus * Mathf.PI / 180) * -0.3f, 0, Mathf.Cos(kakus * Mathf.PI / 180) * -0.2f));
      if(level >= 100){
        if(ts > 17){
          ts = 0;
        }
      }else if(level >= 50){
        if(ts > 10){
          ts = 0;
        }
      }else if(ts > 5){
        ts = 0;
      }
		}
		
		// Runs in every state: phase 10 sets patan to 1000 once, and phase 20 destroys the enemy
		// after 200 more frames.
		switch(nige){
		  case 0:
		    if(mein.GetComponent<meinsc>().patang == 10000){
		      nige = 10;
		    }
		  break;
		  
		  case 10:
		    ani = 20;
        anime.SetInteger("ani",ani);
		    patan = 1000;
		    nige = 20;
		  break;
		  
		  case 20:
		    tn = tn+1;
		    if(tn > 200){
		      Destroy(gameObject);
		    }
		  break;
		}

	}
  
  /// <summary>
  /// Runs every physics step while overlapping, so the tda/tdb/tdk guards keep one sword or kick
  /// contact from taking life again on every frame; the guards reset to 0 only when the knockback
  /// in case 85 ends.
  /// </summary>
  void OnTriggerStay(Collider atari){//あたった時に呼び出される
    // Touching another teki restarts the ts push on each step of overlap and aims kakus at it.
    if(atari.gameObject.tag == "teki" && patan >= 10){
      ts = 1;
      var mypos = transform.position;
      var ataripos = atari.gameObject.transform.position;
      kakus = Mathf.Atan2(ataripos.x - mypos.x,ataripos.z - mypos.z)*(180/Mathf.PI);
    }
    // patan of 10 or more excludes setup and waiting, and 1000 keeps retreating enemies from being
    // hit. From 100 life ten jikikena hits (10 each) or four jikikenb or jikikeri hits (30 each:
    // 70, 40, 10, -20) kill.
    if(atari.gameObject.tag == "jikikena" && tda == 0 && patan >= 10 && patan != 1000){
      ta = 0;
      patan = 80;
      life = life-10;
      tda = 1;
    }
    
    if(atari.gameObject.tag == "jikikenb" && tdb == 0 && patan >= 10 && patan != 1000){
      ta = 0;
      patan = 80;
      life = life-30;
      tdb = 1;
    }
    
    if(atari.gameObject.tag == "jikikeri" && tdk == 0 && patan >= 10 && patan != 1000){
      ta = 0;
      patan = 80;
      life = life-30;
      tdk = 1;
    }
  }

}
