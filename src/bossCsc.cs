/*
 * Runs a boss enemy as a per-frame state machine keyed on patan. Update executes one branch per
 * frame, advances frame counters (ta, th, td, tda, tdb, tdk) and reassigns patan to chain states.
 * While life is above 150, the boss cycles between three fixed points and state 30, where a tage
 * marker grows; then it spawns ken_B if zakuro is within 12.8, or a charged ken_A after 120
 * frames. At 150 or below it runs state 60 and a 65–70 loop that also drags zakuro toward it.
 * OnTriggerStay subtracts life on tagged hits and forces state 80, which leads either to knockback
 * (85) or to a death sequence (900/1000) ending in Destroy.
 */
using UnityEngine;

public class bossCsc : MonoBehaviour
{
	public AudioClip ken_a;
	public AudioClip dame;
	public AudioClip sini;
	public AudioClip sini_b;
	public AudioClip taore;
	public AudioClip tame;
	public AudioClip hiA;
	public AudioClip hiB;
    /// <summary>
    /// Cached in Start. Later code also calls GetComponent&lt;AudioSource&gt;() to set pitch, and
    /// that returns the first AudioSource on the object, so the pitch it sets applies to the
    /// PlayOneShot that follows.
    /// </summary>
    AudioSource audioSource;

	public GameObject kamera;
	/// <summary>
	/// Frame counters that each state zeroes and counts up on its own. ta is used by states 20, 50,
	/// 60, 69 and 70. th is used by 30, 40 and 68. td is used only by the death states.
	/// </summary>
	int ta;
	int th;
	int td;
	public int ts;
	/// <summary>
	/// State selector read by the switch in Update. No branch handles 1, so after setup the boss
	/// idles until patan is assigned 10, which this class never does itself.
	/// </summary>
	public int patan;
	/// <summary>
	/// Mirrors the last integer sent to the Animator parameter "ani".
	/// </summary>
	public int ani;
	public GameObject mein;
	public GameObject zakuro;
	public GameObject cube;
	public GameObject bgm;
	float rolly;
	float kyori;
	float kaku;
	float tagekai;

	public GameObject ken_A;
	public GameObject ken_B;
	public GameObject gekiZ;
	public GameObject tage;
	public GameObject tameefe;
	/// <summary>
	/// The tda, tdb and tdk hit latches use 0 to mean that hit type can land. OnTriggerStay sets a
	/// latch to 1, and state 85 counts it up as knockback frames. When any knockback ends, all
	/// three are cleared. tdk is also reused as the slide counter in state 900.
	/// </summary>
	int tda;
	int tdb;
	public int tdk;
	/// <summary>
	/// A jikikena hit removes 10 and the other two tags remove 30. For example, starting from 300,
	/// five 30-point hits leave 150, which fails the life&gt;150 test in state 85 and starts the
	/// second phase.
	/// </summary>
	public float life = 300;
	float kakua;
	public GameObject kiriefe;
	public GameObject tiefe;
	public GameObject siniefe;

	/// <summary>
	/// In the first phase, values 1, 2 and 3 pick the next waypoint, and each arrival advances it,
	/// so the cycle is 1→2→3→1. State 60 replaces it with 10, and states 68/69 then alternate 10
	/// and 20 to choose the next attack.
	/// </summary>
	int keitai = 1;
	/// <summary>
	/// Units moved per frame. No deltaTime is applied, so travel speed follows the frame rate.
	/// </summary>
	float speed = 0.8f;
	public Transform tra;
	Animator anime;
	public bool kou = true;

	void Start()
	{
        audioSource = gameObject.GetComponent<AudioSource>();

		// GameObject.Find returns null when no active object has the name, so Update would then
		// throw on the first zakuro or kamera access.
		mein=GameObject.Find("mein");
		zakuro=GameObject.Find("zakuro");
		kamera=GameObject.Find("kamera");
		bgm=GameObject.Find("bgm");

		tra = GetComponent<Transform>();
		anime=GetComponent<Animator>();
	}

	/// <summary>
	/// mypos is the boss position and zakuropos is zakuro's position, both sampled before this
	/// frame's movement; the distance checks below use mypos, so they lag the move by one frame.
	/// </summary>
	void Update()
	{
		Vector3 mypos=transform.position;
		Vector3 zakuropos=zakuro.transform.position;

		switch(patan)
		{
			// Runs once. It turns the boss to yaw 180 and stores this object in the boss fields of
			// kamerasc and zakurosc.
			case 0:
				tra.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
				kamera.GetComponent<kamerasc>().boss=gameObject;
				zakuro.GetComponent<zakurosc>().boss=gameObject;
				patan=1;
				break;
			case 10:
				anime.SetInteger("ani",10);
				patan=20;
				break;
			case 20:
				// Atan2 takes (dx, dz) so that 0 degrees faces +Z and 90 faces +X, matching Unity yaw.
				rolly=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				// The boss tracks zakuro until ta reaches 23. It then turns overbright (colour
				// components above 1) and disables its collider, so no hit can register while it
				// relocates.
				ta++;
				if(ta>22)
				{
					ta=0;
					th=0;

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(4,4,4,1);
					GetComponent<BoxCollider>().enabled=false;

					ani=20;
					anime.SetInteger("ani",ani);

					if(keitai==1)
					{
						patan=21;
					}
					if(keitai==2)
					{
						patan=22;
					}
					if(keitai==3)
					{
						patan=23;
					}
				}
				break;
			case 21:
				// Yaw toward (15,20), and Sin/Cos of that yaw give a unit XZ step scaled by speed.
				// For example, from (15,10), Atan2(0,10)=0, so the step is (0,0,0.8). Once within
				// 1 unit, it restores colour and collider, shrinks tage to scale 0 at alpha 0.2,
				// and enters state 30.
				rolly=Mathf.Atan2(15-mypos.x,20-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				tra.localPosition+=new Vector3(Mathf.Sin(rolly*Mathf.PI/180)*speed,0,Mathf.Cos(rolly*Mathf.PI/180)*speed);
				kyori=Mathf.Sqrt(Mathf.Pow(15-mypos.x,2)+Mathf.Pow(20-mypos.z,2));
				if(kyori<1)
				{
					keitai=2;

					ani=10;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;

					tage.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
					tage.GetComponent<Transform>().localPosition=new Vector3(0,0.1f,0);
					tage.GetComponent<Transform>().localScale=new Vector3(0,0,0);
					patan=30;
				}
				break;
			case 22:
				// Same as the (15,20) leg, but it targets (3,5) and sets keitai 3.
				rolly=Mathf.Atan2(3-mypos.x,5-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				tra.localPosition+=new Vector3(Mathf.Sin(rolly*Mathf.PI/180)*speed,0,Mathf.Cos(rolly*Mathf.PI/180)*speed);
				kyori=Mathf.Sqrt(Mathf.Pow(3-mypos.x,2)+Mathf.Pow(5-mypos.z,2));
				if(kyori<1)
				{
					keitai=3;

					ani=10;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;

					tage.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
					tage.GetComponent<Transform>().localPosition=new Vector3(0,0.1f,0);
					tage.GetComponent<Transform>().localScale=new Vector3(0,0,0);
					patan=30;
				}
				break;
			case 23:
				// Same pattern again, targeting (-17,15) and setting keitai back to 1.
				rolly=Mathf.Atan2(-17-mypos.x,15-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				tra.localPosition+=new Vector3(Mathf.Sin(rolly*Mathf.PI/180)*speed,0,Mathf.Cos(rolly*Mathf.PI/180)*speed);
				kyori=Mathf.Sqrt(Mathf.Pow(-17-mypos.x,2)+Mathf.Pow(15-mypos.z,2));
				if(kyori<1)
				{
					keitai=1;

					ani=10;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;

					tage.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
					tage.GetComponent<Transform>().localPosition=new Vector3(0,0.1f,0);
					tage.GetComponent<Transform>().localScale=new Vector3(0,0,0);
					patan=30;
				}
				break;
			case 30://技選択
				rolly=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				// Spins tage 2 degrees per frame relative to the boss's heading, because the
				// rolly*-1 term cancels the parent yaw.
				tagekai=tagekai+2;
				tage.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, rolly*-1+tagekai, 0));
				th++;
				// Over th 1..39 the marker grows by 39 × 0.45 = 17.55, and at th 40 it becomes
				// fully opaque.
				if(th<40)
				{
					tage.GetComponent<Transform>().localScale+=new Vector3(0.45f,0.45f,0);
				}
				if(th==40)
				{
					tage.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
				}
				// Planar distance only; height differences are ignored.
				kyori=Mathf.Sqrt(Mathf.Pow(zakuropos.x-mypos.x,2)+Mathf.Pow(zakuropos.z-mypos.z,2));
				if(th>40 && kyori<12.8f)
				{//ken
					ta=0;
					GetComponent<AudioSource>().pitch = 1.0f;
					audioSource.PlayOneShot(hiB);

					// ken_B appears 1 unit up, laid flat by the 90-degree X rotation and aimed
					// along rolly. The second phase spawns the same prefab with bossCken patan 2
					// instead of 1.
					GameObject kenBE = (GameObject)Instantiate(ken_B, transform.position + new Vector3 (0, 1, 0), transform.rotation);
					kenBE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, rolly, 0));
					kenBE.GetComponent<Transform>().localScale=new Vector3(9,9,1);
					kenBE.GetComponent<bossCken>().patan=1;

					ani=50;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(4,4,4,1);
					GetComponent<BoxCollider>().enabled=false;
					patan=50;
				}
				else if(th>120)
				{//arm
					tage.GetComponent<ParticleSystem>().Play();
					tage.GetComponent<Transform>().localPosition=new Vector3(0,-0.1f,0);
					tage.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
					th=0;
					GetComponent<AudioSource>().pitch = 1.2f;
					audioSource.PlayOneShot(tame);

					GameObject tameE = (GameObject)Instantiate(tameefe, transform.position, transform.rotation);
					tameE.transform.parent = transform;
					tameE.GetComponent<Transform>().localPosition=new Vector3(0,0,0);
					tameE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, 0));

					// Instantiate names the copy "tameefe(Clone)", so FindChild picks the child
					// just parented. gekiZ keeps it so that state 40 or 80 can destroy it.
					gekiZ = this.gameObject.transform.FindChild("tameefe(Clone)").gameObject;

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(4,4,4,1);
					GetComponent<BoxCollider>().enabled=false;
					patan=40;
				}
				break;
			// Timeline after the charge, with th starting at 0: at frame 5 the charge effect is
			// removed; at frame 8 ken_A fires and the collider returns; after frame 110 the marker
			// is reset and state 30 resumes.
			case 40://gekiZ
				th++;
				if(th==5)
				{
					Destroy(gekiZ.gameObject);
				}
				if(th==8)
				{
					GetComponent<AudioSource>().pitch = 1.0f;
					audioSource.PlayOneShot(hiA);

					GameObject kenE = (GameObject)Instantiate(ken_A, transform.position + new Vector3 (0, 5, 0), transform.rotation);
					// rolly is not recomputed in this state, so the slash uses the heading last
					// set in state 30.
					kenE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly+90, 0));
					kenE.GetComponent<Transform>().localScale=new Vector3(60,12,1);
					kenE.GetComponent<bossCken>().patan=0;

					ani=60;
					anime.SetInteger("ani",ani);
					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;

					kamera.GetComponent<kamerasc>().yurasi=true;
					kamera.GetComponent<kamerasc>().patanb=10;
				}

				if(th>110)
				{//owari
					th=0;

					ani=10;
					anime.SetInteger("ani",ani);

					tage.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.2f);
					tage.GetComponent<Transform>().localPosition=new Vector3(0,0.1f,0);
					tage.GetComponent<Transform>().localScale=new Vector3(0,0,0);
					patan=30;
				}
				break;
			case 50://ken
				// State 30 reset th before entering, so recovery lasts 21 frames. th is not reset
				// here, so back in state 30 it is already past 40: the marker skips regrowth, and
				// ken_B fires at once if zakuro is close.
				ta++;
				if(ta>20)
				{//owari
					ta=0;
					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;

					ani=10;
					anime.SetInteger("ani",ani);
					patan=30;
				}
				break;
			case 60:
				// keitai values below 5 exist only in the first phase, so this setup block runs
				// once. It sets keitai to 10, which also seeds the 68/69 alternation.
				if(keitai<5)
				{
					keitai=10;
					ta=0;
					th=0;
					tage.GetComponent<Transform>().localPosition=new Vector3(0,-0.1f,0);
					tage.GetComponent<Transform>().localScale=new Vector3(20,20,0);
					tage.GetComponent<ParticleSystem>().startSpeed=-10;
					tage.GetComponent<ParticleSystem>().loop=true;
					tage.GetComponent<ParticleSystem>().Play();
				}
				rolly=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				ta++;
				if(ta>5)
				{
					ta=0;

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(4,4,4,1);
					GetComponent<BoxCollider>().enabled=false;

					ani=20;
					anime.SetInteger("ani",ani);
					patan=65;
				}
				break;
			// From here on, zakuro is drawn toward the boss, 0.07 per frame.
			case 65:
				// kaku is the heading from boss to zakuro, and negating Sin/Cos moves zakuro back
				// along it. For example, with zakuro straight +Z of the boss, kaku is 0 and zakuro
				// moves by (0,0,-0.07).
				kaku=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				zakuro.GetComponent<Transform>().localPosition+=new Vector3(Mathf.Sin(kaku*Mathf.PI/180)*-0.07f,0,Mathf.Cos(kaku*Mathf.PI/180)*-0.07f);

				// Walks to (-4,-5) at speed; arrival re-enables hits and enters state 68.
				rolly=Mathf.Atan2(-4-mypos.x,-5-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				tra.localPosition+=new Vector3(Mathf.Sin(rolly*Mathf.PI/180)*speed,0,Mathf.Cos(rolly*Mathf.PI/180)*speed);
				kyori=Mathf.Sqrt(Mathf.Pow(-4-mypos.x,2)+Mathf.Pow(-5-mypos.z,2));
				if(kyori<1)
				{
					ani=10;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;
					patan=68;
				}
				break;
			case 68:
				kaku=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				zakuro.GetComponent<Transform>().localPosition+=new Vector3(Mathf.Sin(kaku*Mathf.PI/180)*-0.07f,0,Mathf.Cos(kaku*Mathf.PI/180)*-0.07f);

				rolly=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
				th++;
				// Every 41 frames keitai flips the attack. At 10, ken_B fires and ta is preset to
				// 120, so state 70 lasts only 41 frames and restores colour on its first frame. At
				// 20, it goes to 69, whose ken_A path enters 70 with ta 0 and runs the full 161
				// frames.
				if(th>40 && keitai==10)
				{//ken
					th=0;
					ta=120;
					keitai=20;
					GetComponent<AudioSource>().pitch = 1.0f;
					audioSource.PlayOneShot(hiB);

					GameObject kenBE = (GameObject)Instantiate(ken_B, transform.position + new Vector3 (0, 1, 0), transform.rotation);
					kenBE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, rolly, 0));
					kenBE.GetComponent<Transform>().localScale=new Vector3(9,9,1);
					kenBE.GetComponent<bossCken>().patan=2;

					ani=50;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(4,4,4,1);
					GetComponent<BoxCollider>().enabled=false;
					patan=70;
				}
				else if(th>40 && keitai==20)
				{
					th=0;
					ta=0;
					keitai=10;
					patan=69;
				}
				break;
			case 69:
				kaku=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				zakuro.GetComponent<Transform>().localPosition+=new Vector3(Mathf.Sin(kaku*Mathf.PI/180)*-0.07f,0,Mathf.Cos(kaku*Mathf.PI/180)*-0.07f);

				ta++;
				// ken_A fires after 11 frames, reusing rolly from state 68.
				if(ta>10)
				{
					ta=0;
					GetComponent<AudioSource>().pitch = 1.0f;
					audioSource.PlayOneShot(hiA);

					GameObject kenE = (GameObject)Instantiate(ken_A, transform.position + new Vector3 (0, 5, 0), transform.rotation);
					kenE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly+90, 0));
					kenE.GetComponent<Transform>().localScale=new Vector3(60,12,1);
					kenE.GetComponent<bossCken>().patan=0;

					ani=60;
					anime.SetInteger("ani",ani);

					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(4,4,4,1);
					GetComponent<BoxCollider>().enabled=false;

					kamera.GetComponent<kamerasc>().yurasi=true;
					patan=70;
				}
				break;
			case 70:
				kaku=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
				// The pull speeds up to 0.1 per frame during the recovery window.
				zakuro.GetComponent<Transform>().localPosition+=new Vector3(Mathf.Sin(kaku*Mathf.PI/180)*-0.1f,0,Mathf.Cos(kaku*Mathf.PI/180)*-0.1f);
				ta++;
				if(ta>50)
				{
					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
					GetComponent<BoxCollider>().enabled=true;

					ani=10;
					anime.SetInteger("ani",ani);
				}
				if(ta>160)
				{//owari
					ta=0;
					patan=68;
				}
				break;
			case 80:
				// Unity's overloaded != treats an already destroyed object as null, so a charge
				// effect removed in state 40 is not destroyed twice.
				if(gekiZ!=null)
				{
					Destroy(gekiZ.gameObject);
				}
				// Below half of the starting 300, every hit also plays the boss's own particle
				// system.
				if(life<150)
				{
					GetComponent<ParticleSystem>().Play();
				}
				cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1.5f,1,1,1);
				if(life>0)
				{
					GetComponent<AudioSource>().pitch = 1.5f;
					audioSource.PlayOneShot(dame);

					ani=30;
					anime.SetInteger("ani",ani);
					GetComponent<BoxCollider>().enabled=false;
					patan=85;
				}
				else
				{//shisha
					mein.GetComponent<meinsc>().taosi=mein.GetComponent<meinsc>().taosi+1;
					bgm.GetComponent<bgmsc>().bgm=0;
					bgm.GetComponent<bgmsc>().narasu=true;

					tage.GetComponent<ParticleSystem>().loop=false;
					ta=0;
					td=0;
					GetComponent<BoxCollider>().enabled=false;
					cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1.8f,1.6f,1.5f,1);
					GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
					siniE.transform.parent = transform;
					siniE.GetComponent<Transform>().localPosition=new Vector3(0,0.5f,0);
					siniE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
					// tdk is non-zero only when a jikikeri hit led into this state, and that case
					// gets the sliding death through state 900.
					if(tdk>=1)
					{
						GetComponent<AudioSource>().pitch = 1.0f;
						audioSource.PlayOneShot(sini_b);

						ani=110;
						anime.SetInteger("ani",ani);
						kakua=zakuro.GetComponent<zakurosc>().kaku;

						patan=900;
					}
					else
					{
						ani=100;
						anime.SetInteger("ani",ani);
						GameObject kiriE = (GameObject)Instantiate(kiriefe, transform.position, transform.rotation);
						// The world coordinates are set before parenting, and assigning parent
						// keeps the world position, so the effect sits 1.5 up and 0.5 toward -Z.
						kiriE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, mypos.y+1.5f, mypos.z-0.5f);
						kiriE.transform.parent = transform;
						float rand=Random.Range(0.0f,180.0f);
						kiriE.GetComponent<ParticleSystem>().startRotation = rand;

						GetComponent<AudioSource>().pitch = 1.0f;
						audioSource.PlayOneShot(sini);

						GameObject tiE = (GameObject)Instantiate(tiefe, transform.position, transform.rotation);
						tiE.transform.parent = transform;
						tiE.GetComponent<Transform>().localPosition=new Vector3(0,4,0);
						int katamuki=1;
						// The whole part of rand picks the tilt: even gives katamuki -1.
						if((int)rand%2==0)
						{
							// For example, rand 37.6 truncates to 37, which is odd, so katamuki
							// stays 1 and the X tilt is -60. rand 42.1 gives 42, so the tilt is
							// -120.
							katamuki=-1;
						}
						tiE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(-90+30*katamuki, 90, -90));

						// td was zeroed above, so this path runs the full state-1000 timeline,
						// including the sound at td 60.
						patan=1000;
					}
				}
				break;
			case 85:
				// Only latches set by OnTriggerStay are non-zero here. A tda hit pushes the boss
				// along zakuro's kaku at 0.4 for 5 frames (tda 2..6).
				if(tda>=1)
				{
					tda++;
					kakua=zakuro.GetComponent<zakurosc>().kaku;
					tra.localPosition+=new Vector3(Mathf.Sin(kakua*Mathf.PI/180)*0.4f,0,Mathf.Cos(kakua*Mathf.PI/180)*0.4f);
					if(tda>5)
					{
						ani=10;
						anime.SetInteger("ani",ani);

						tda=0;tdb=0;tdk=0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
						GetComponent<BoxCollider>().enabled=true;

						if(life>150)
						{
							patan=20;
						}
						else
						{
							patan=60;
						}
					}
				}
				if(tdb>=1)
				{
					tdb++;
					// A tdb hit pushes the boss directly away from zakuro at 0.6 per frame for 8
					// frames.
					kakua=Mathf.Atan2(zakuropos.x-mypos.x,zakuropos.z-mypos.z)*Mathf.Rad2Deg;
					tra.localPosition+=new Vector3(Mathf.Sin(kakua*Mathf.PI/180)*-0.6f,0,Mathf.Cos(kakua*Mathf.PI/180)*-0.6f);
					if(tdb>8)
					{
						ani=10;
						anime.SetInteger("ani",ani);

						tda=0;tdb=0;tdk=0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
						GetComponent<BoxCollider>().enabled=true;
						if(life>150)
						{
							patan=20;
						}
						else
						{
							patan=60;
						}
					}
				}
				if(tdk>=1)
				{
					tdk++;
					// A tdk hit slides the boss along zakuro's kaku for 15 frames, scaled 0.8 on X
					// and 0.5 on Z.
					kakua=zakuro.GetComponent<zakurosc>().kaku;
					tra.localPosition+=new Vector3(Mathf.Sin(kakua*Mathf.PI/180)*0.8f,0,Mathf.Cos(kakua*Mathf.PI/180)*0.5f);
					if(tdk>15)
					{
						ani=10;
						anime.SetInteger("ani",ani);

						tda=0;tdb=0;tdk=0;
						cube.GetComponent<SkinnedMeshRenderer>().material.color=new Color(1,1,1,1);
						GetComponent<BoxCollider>().enabled=true;
						if(life>150)
						{
							patan=20;
						}
						else
						{
							patan=60;
						}
					}
				}
				break;
			case 900:
				// Slides along the kaku captured at death for 36 frames. It then sets td to 100,
				// which skips state 1000's td==60 sound and shortens that state to 131 frames.
				tdk++;
				tra.localPosition+=new Vector3(Mathf.Sin(kakua*Mathf.PI/180)*0.5f,0,Mathf.Cos(kakua*Mathf.PI/180)*0.5f);
				if(tdk>35)
				{
					tdk=0;
					td=100;
					patan=1000;
				}
				break;
			case 1000:
				td++;

				if(td==60)
				{
					GetComponent<AudioSource>().pitch = 1.0f;
					audioSource.PlayOneShot(taore);
				}
				if(td>160)
				{
					// Over td 161..230 this removes 70 × 0.03 = 2.1 from each RGB channel.
					cube.GetComponent<SkinnedMeshRenderer>().material.color-=new Color(0.03f,0.03f,0.03f,0);
				}
				if(td==200)
				{
					mein.GetComponent<meinsc>().con=4;
					mein.GetComponent<meinsc>().sitai=0;
					mein.GetComponent<meinsc>().patang=0;
				}
				// Destroy runs once td reaches 231, after the meinsc fields were set at td 200.
				if(td>230)
				{
					Destroy(this.gameObject);
				}
				break;
		}
	}

	/// <summary>
	/// Each hit type is gated by its own counter, which stays non-zero until the knockback ends, so
	/// a touch that lasts many frames deals damage once. patan&gt;=20 ignores hits during the intro
	/// states.
	/// </summary>
	void OnTriggerStay(Collider atari)//when hit by jikiken
	{
		// The three tag checks are independent, so one call can apply up to three hits if a
		// collider carried several tags over time. Each check is gated only by its own latch.
		if(atari.gameObject.tag=="jikikena")
		{
			if(tda==0 && patan>=20)
			{
				// A hit during move selection drops the marker below the floor, and it bursts
				// particles only if it had finished growing.
				if(patan==30)
				{
					if(th>40)
					{
						tage.GetComponent<ParticleSystem>().Play();
					}
					tage.GetComponent<Transform>().localPosition=new Vector3(0,-0.1f,0);
				}
				// States 20 and 60, reached after the knockback, count ta without zeroing it on
				// entry, so it must be cleared here.
				ta=0;
				patan=80;
				life=life-10;
				tda=1;
			}
		}
		if(atari.gameObject.tag=="jikikenb")
		{
			if(tdb==0 && patan>=20)
			{
				if(patan==30)
				{
					if(th>40)
					{
						tage.GetComponent<ParticleSystem>().Play();
					}
					tage.GetComponent<Transform>().localPosition=new Vector3(0,-0.1f,0);
				}
				ta=0;
				patan=80;
				life=life-30;
				tdb=1;
			}
		}
		if(atari.gameObject.tag=="jikikeri")
		{
			if(tdk==0 && patan>=20)
			{
				if(patan==30)
				{
					if(th>40)
					{
						tage.GetComponent<ParticleSystem>().Play();
					}
					tage.GetComponent<Transform>().localPosition=new Vector3(0,-0.1f,0);
				}
				ta=0;
				patan=80;
				life=life-30;
				tdk=1;
			}
		}
	}
}
