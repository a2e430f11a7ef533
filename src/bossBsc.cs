/*
 * Runs the boss as a state machine keyed on patan. Each Update chases the object found as zakuro,
 * swings a sword effect, and charges and fires special attacks, while OnTriggerStay turns tagged
 * weapon contacts into damage and forces state 80. State 80 sends a surviving boss into knockback
 * (85) and a dead one into a slide (900) or a fall (1000). At 150 life or less the loop moves from
 * 30/31 to 200/210/300/310. Timers ta, th, td and tda/tdb/tdk count Update calls, so every delay
 * scales with frame rate.
 */
using UnityEngine;
public class bossBsc : MonoBehaviour
{
	public AudioClip ken_a;
	public AudioClip dame;
	public AudioClip sini;
	public AudioClip sini_b;
	public AudioClip taore;
	public AudioClip tame;
	public AudioClip hiA;
	public AudioClip hiB;
	AudioSource audioSource;
	public GameObject kamera;
	int ta;
	int th;
	int td;
	public int ts;
	/// <summary>
	/// patan selects the Update branch. A value with no case, such as the 1 that state 0 sets,
	/// makes Update do nothing each frame.
	/// </summary>
	public int patan;
	/// <summary>
	/// keitai is 0 until the first release in state 210 sets it to 5. From then on it adds 5 frames
	/// to each knockback and sends sword recovery in state 35 to 200 instead of 31.
	/// </summary>
	int keitai;
	public int ani;
	public GameObject mein;
	public GameObject zakuro;
	public GameObject cube;
	float rolly, speed = 0.4f;
	float kyori;
	float kaku, kasoku;
	/// <summary>
	/// gekiZ holds the most recently spawned effect child, so a later state or a hit in state 80
	/// can spin, shrink or destroy it.
	/// </summary>
	public GameObject ken_A,gekiZ;
	public GameObject tameefe;
	public GameObject tatumaki;
	public GameObject uzu;
	/// <summary>
	/// Like tdk, these are 0 when idle. A hit sets one of them to 1, and state 85 counts that one
	/// up as the knockback timer for that weapon.
	/// </summary>
	int tda,tdb;
	public int tdk;
	float kakua;
	public GameObject kiriefe, tiefe,siniefe;
	public bool kou=true;
	/// <summary>
	/// life starts at 400 unless set in the inspector. 150 is the threshold for the second loop and
	/// 0 is death.
	/// </summary>
	public float life=400;
	public Transform tra;//自分の座標取得
	Animator anime;
	void Start ()
	{
		// Start replaces any inspector value for mein, zakuro and kamera with a lookup by name.
		// cube is only ever set from the inspector.
		audioSource=gameObject.GetComponent<AudioSource>();
		mein=GameObject.Find("mein");
		zakuro=GameObject.Find("zakuro");
		kamera=GameObject.Find("kamera");
		tra = GetComponent<Transform>();
		anime = GetComponent<Animator> ();
	}
	void Update () {
		Vector3 mypos=transform.position;
		Vector3 zakuropos=zakuro.transform.position;
		switch (patan) {
		// This state runs once. It turns the boss to yaw 180 and hands this object to the kamerasc
		// and zakurosc scripts.
		case 0:
			tra.localRotation = Quaternion.Euler(0, 180, 0);
			kamera.GetComponent<kamerasc> ().boss=gameObject;
			zakuro.GetComponent<zakurosc> ().boss=gameObject;
			patan=1;
			break;
		case 10:
			anime.SetInteger ("ani", 10);
			patan=30;
			break;
		case 30:
			// rolly is the yaw toward zakuro in degrees: Atan2(dx, dz) gives 0 for straight +z and
			// 90 for +x. For example, dx=3 and dz=4 give about 36.9.
			rolly = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
			tra.localRotation = Quaternion.Euler(0, rolly, 0);
			// th is left alone by state 31 and is not reset on re-entry from 85 or 58. It
			// therefore accumulates over every frame spent here, and the charge fires on the
			// 101st.
			th++;
			if(th>100){
				th=0;ta=0;
				GetComponent<AudioSource>().pitch=1.2f;
				audioSource.PlayOneShot(tame);
				GameObject tameE=Instantiate(tameefe, transform.position, transform.rotation) as GameObject;
				tameE.transform.parent = transform;
				tameE.GetComponent<Transform> ().localPosition=new Vector3(0,0,0);
				tameE.GetComponent<Transform> ().localRotation=Quaternion.Euler(90,0,0);
				gekiZ = gameObject.transform.FindChild ("tameefe(Clone)").gameObject;
				// Disabling the BoxCollider stops OnTriggerStay from firing until state 55
				// re-enables it.
				cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(4,4,4,1);
				GetComponent<BoxCollider> ().enabled=false;
				ani=50;anime.SetInteger ("ani", ani);
				patan=50;break;
			}
			// kyori is the flat x-z distance to zakuro. The boss enters 31 below 3.5 but leaves it
			// only above 4, so the two states do not alternate every frame.
			kyori = Mathf.Sqrt(Mathf.Pow (zakuropos.z-mypos.z,2) + Mathf.Pow (zakuropos.x-mypos.x,2)); 
			if(kyori >3){
				tra.localPosition+=new Vector3(Mathf.Sin (rolly*Mathf.PI/180)*(speed/2),0,Mathf.Cos (rolly*Mathf.PI/180)*speed);
			}
			if (kyori <3.5) {
				ta=0;
				patan=31;
			}
			break;
		case 31:
			rolly = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
			tra.localRotation = Quaternion.Euler(0, rolly, 0);
			kyori = Mathf.Sqrt(Mathf.Pow (zakuropos.z-mypos.z,2) + Mathf.Pow (zakuropos.x-mypos.x,2)); 
			if(kyori >2.5){
				tra.localPosition+=new Vector3(Mathf.Sin (rolly*Mathf.PI/180)*(speed/4),0,Mathf.Cos (rolly*Mathf.PI/180)*(speed/4));
			}
			if (kyori <=4) {
				// ta counts frames within 4 units, and at ta=3 the swing wind-up (ani 40) starts.
				ta++;
			}
			if (ta > 2){
				ta=0;
				ani=40;anime.SetInteger ("ani", ani);
				patan=33;break;
			}
			if (kyori >4) {
				ta=0;
				patan=30;
			}
			break;
		case 33:
			// The wind-up lasts 11 frames before the swing state.
			ta++;
			if(ta>10){
				ta=0;
				ani=45;anime.SetInteger ("ani", ani);
				patan=35;
			}
			break;
		case 35:
			ta++;
			if (ta>40) {
				ta=0;
				ani=10;anime.SetInteger ("ani", ani);
				if(keitai==0){
					patan=31;
				}else{patan=200;}
				
			}
			// The sword effect spawns 5 frames into the swing and is destroyed at 15. The child
			// lookup only succeeds if the ken_A prefab is named ken_bB.
			if(ta==5){
				GetComponent<AudioSource>().pitch=1.0f;
				audioSource.PlayOneShot(ken_a);
				GameObject kenE = Instantiate(ken_A, transform.position, transform.rotation) as GameObject;
				kenE.transform.parent = transform;	
				kenE.GetComponent<Transform> ().localPosition=new Vector3(2.8f ,2f,3);
				kenE.GetComponent<Transform> ().localRotation=Quaternion.Euler(-70,135,-100);
				kenE.GetComponent<Transform> ().localScale=new Vector3(10,10,10);
				gekiZ = gameObject.transform.FindChild ("ken_bB(Clone)").gameObject;
			}
			if(ta==15){
				Destroy (gekiZ.gameObject);
			}
			break;
		case 50:
			// After 26 frames the charge effect is removed. A tatumaki is spawned under mein
			// rather than the boss, so it is not carried along with the boss, and it receives the
			// current rolly in kakuT.
			ta++;
			if (ta>25) {
				ta=0;
				Destroy (gekiZ.gameObject);
				ani=55;anime.SetInteger ("ani", ani);
				GameObject tatumakiE=Instantiate(tatumaki, transform.position, Quaternion.Euler(-90,0,0)) as GameObject;
				tatumakiE.transform.parent = mein.transform;	
				tatumakiE.GetComponent<bossBtatumakisc> ().kakuT=rolly;
				patan=55;
			}
			break;
		case 55:
			// The sound plays at frame 8. After 36 frames the colour and collider return and hits
			// count again.
			ta++;
			if(ta==8){GetComponent<AudioSource>().pitch=1.0f;
				audioSource.PlayOneShot(hiA);}
			if (ta>35) {
				ta=0; 
				ani=20;anime.SetInteger ("ani", ani);
				cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
				GetComponent<BoxCollider> ().enabled=true;
				patan=58;
			}
			break;
		case 58:
			td++;
			if (td >180) {
				td=0;
				ani=10;anime.SetInteger ("ani", ani);
				patan=30;
			}
			break;
		// This state is entered from OnTriggerStay with life already reduced. On a lethal hit the
		// weapon picks the death: a kick (tdk set) slides the body along zakuro's kaku in 900, and
		// any other hit plays the slash and blood effects and goes straight to 1000.
		case 80:
			if (gekiZ != null) {
				Destroy (gekiZ.gameObject);
			}
			GetComponent<ParticleSystem> ().Play();
			cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1.5f,1,1,1);
			if(life >0){
				td=0;
				GetComponent<AudioSource>().pitch=1.5f;
				audioSource.PlayOneShot(dame);
				ani=30;anime.SetInteger ("ani", ani);
				GetComponent<BoxCollider> ().enabled=false;
				patan=85;}
			else{
				mein.GetComponent<meinsc> ().taosi++;
				ta=0;td=0;
				GetComponent<BoxCollider> ().enabled=false;
				cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1.8f,1.6f,1.5f,1);
				GameObject siniE=Instantiate(siniefe, transform.position, transform.rotation) as GameObject;
				siniE.transform.parent = transform;
				siniE.GetComponent<Transform> ().localPosition=new Vector3(0,0.5f,0);
				siniE.GetComponent<Transform> ().localRotation=Quaternion.Euler(90,0,0);
				if(tdk >=1){
					GetComponent<AudioSource>().pitch=1f;
					audioSource.PlayOneShot(sini_b);
					ani=110;anime.SetInteger ("ani", ani);
					kakua = zakuro.GetComponent<zakurosc> ().kaku;
					patan=900;
					
				}
				else{
					ani=100;anime.SetInteger ("ani", ani);
					GameObject kiriE = Instantiate(kiriefe, transform.position, transform.rotation) as GameObject;
					// The position is set before parenting, so it is a world position 1.5 up and
					// 0.5 toward -z. Assigning the parent afterwards keeps that world spot.
					kiriE.GetComponent<Transform> ().localPosition = new Vector3 (mypos.x,mypos.y+1.5f,mypos.z-0.5f);
					kiriE.transform.parent = transform;
					float rand=Random.Range(0f,180f);
					kiriE.GetComponent<ParticleSystem> ().startRotation=rand;
					GetComponent<AudioSource>().pitch=1f;
					audioSource.PlayOneShot(sini);
					GameObject tiE = Instantiate(tiefe, transform.position, transform.rotation) as GameObject;
					tiE.transform.parent = transform;			
					tiE.GetComponent<Transform> ().localPosition =new Vector3 (0,4,0);
					int katamuki=1;
					// The whole part of rand picks which way the blood spray tilts.
					if((int)rand%2==0){katamuki=-1;}
					tiE.GetComponent<Transform> ().localRotation=Quaternion.Euler(-90+30*katamuki,90,-90);
					patan=1000;
				}
			}
			break;
		case 85:
			// Only the flag set by the hit counts up, so the weapon picks the knockback. tda moves
			// 0.4 per frame along zakuro's kaku for 5 frames, tdb backs 0.6 per frame away from
			// zakuro for 8, and tdk moves along kaku for 15; keitai adds to each. Clearing all
			// three at the end re-arms every weapon tag.
			if(tda>=1){
				tda++;
				kakua = zakuro.GetComponent<zakurosc> ().kaku;
				tra.localPosition+=new Vector3(Mathf.Sin (kakua*Mathf.PI/180)*0.4f,0,Mathf.Cos (kakua*Mathf.PI/180)*0.4f);
				if(tda >5+keitai){
					ani=10;anime.SetInteger ("ani", ani);
					tda=0;tdb=0;tdk=0;
					// The first time life is at 150 or less, the boss goes to the charge state 210
					// with th cleared and the collider still off. Later times go to 200 with the
					// collider restored.
					if(life>150){
						cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
						GetComponent<BoxCollider> ().enabled=true;
						patan=30;}
					else{
						if(keitai==0){
							th=0;
							patan=210;
						}
						else{
							cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
							GetComponent<BoxCollider> ().enabled=true;
							patan=200;
						}
					}
				}
			}
			if(tdb>=1){
				tdb++;
				kakua = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
				tra.localPosition+=new Vector3(Mathf.Sin (kakua*Mathf.PI/180)*-0.6f,0,Mathf.Cos (kakua*Mathf.PI/180)*-0.6f);
				if(tdb >8+keitai){
					ani=10;anime.SetInteger ("ani", ani);
					tda=0;tdb=0;tdk=0;
					if(life>150){
						cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
						GetComponent<BoxCollider> ().enabled=true;
						patan=30;}
					else{
						if(keitai==0){
							th=0;
							patan=210;
						}
						else{
							cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
							GetComponent<BoxCollider> ().enabled=true;
							patan=200;
						}
					}
				}
			}
			if(tdk>=1){
				tdk++;
				kakua = zakuro.GetComponent<zakurosc> ().kaku;
				tra.localPosition+=new Vector3(Mathf.Sin (kakua*Mathf.PI/180)*0.8f,0,Mathf.Cos (kakua*Mathf.PI/180)*0.5f);
				if(tdk >15+keitai){
					ani=10;anime.SetInteger ("ani", ani);
					tda=0;tdb=0;tdk=0;
					if(life>150){
						cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
						GetComponent<BoxCollider> ().enabled=true;
						patan=30;}
					else{
						if(keitai==0){
							th=0;
							patan=210;
						}
						else{
							cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
							GetComponent<BoxCollider> ().enabled=true;
							patan=200;
						}
					}
				}
			}
			break;
		// The boss approaches at 0.2 per frame, and a swing starts after 36 frames or within 1
		// unit. th is not reset by the swing, so a charge to 210 follows once 111 frames have been
		// spent here in total.
		case 200: 
			rolly = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
			tra.localRotation = Quaternion.Euler(0, rolly, 0);
			kyori = Mathf.Sqrt(Mathf.Pow (zakuropos.z-mypos.z,2) + Mathf.Pow (zakuropos.x-mypos.x,2)); 
			tra.localPosition+=new Vector3(Mathf.Sin (rolly*Mathf.PI/180)*0.2f,0,Mathf.Cos (rolly*Mathf.PI/180)*0.2f);
			ta++;if(ta>35||kyori <1){
				ta=0;
				ani=40;anime.SetInteger ("ani", ani);
				patan=33;break;
			}
			th++;if(th>110){
				th=0;
				cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(4,4,4,1);
				GetComponent<BoxCollider> ().enabled=false;
				patan=210;}
			break;
		// At th 5 the charge effect appears. Past 70 it is swapped for the uzu child, keitai
		// becomes 5, the dash direction kaku is fixed from the current bearing, and the kamerasc
		// fields are set.
		case 210:
			rolly = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
			tra.localRotation = Quaternion.Euler(0, rolly, 0);
			th++;if(th==5){
				GetComponent<AudioSource>().pitch=1.2f;
				audioSource.PlayOneShot(tame);
				GameObject tameE=Instantiate(tameefe, transform.position, transform.rotation) as GameObject;
				tameE.transform.parent = transform;
				tameE.GetComponent<Transform> ().localPosition=new Vector3(0,0,0);
				tameE.GetComponent<Transform> ().localRotation=Quaternion.Euler(90,0,0);
				gekiZ = gameObject.transform.FindChild ("tameefe(Clone)").gameObject; 
				ani=60;anime.SetInteger ("ani", ani);
			}
			if(th>70){
				th=0;ta=0;keitai=5;
				Destroy (gekiZ.gameObject);
				GetComponent<AudioSource>().pitch=1.2f;
				audioSource.PlayOneShot(hiB);
				ani=65;anime.SetInteger ("ani", ani);
				cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(4,4,4,1);
				kaku = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
				GameObject uzuE = Instantiate(uzu, transform.position, transform.rotation) as GameObject;
				uzuE.transform.parent = transform;
				uzuE.GetComponent<Transform> ().localPosition=new Vector3(0 ,4,3);
				gekiZ = gameObject.transform.FindChild ("bossBuzu(Clone)").gameObject;
				kamera.GetComponent<kamerasc> ().yurasi=true;
				kamera.GetComponent<kamerasc> ().patanb=10;
				patan=300;
			}
			break;
		case 300:
			// The dash speed is 0.8+kasoku, and kasoku drops 0.02 per frame after th 200. On the
			// last moving frame kasoku is -0.8, so the boss stops exactly as kasoku resets.
			tra.localPosition+=new Vector3(Mathf.Sin (kaku*Mathf.PI/180)*(0.8f+kasoku),0,Mathf.Cos (kaku*Mathf.PI/180)*(0.8f+kasoku));
			kyori = Mathf.Sqrt(Mathf.Pow (zakuropos.z-mypos.z,2) + Mathf.Pow (zakuropos.x-mypos.x,2)); 
			// While farther than 20 from zakuro, each frame re-aims both facing and kaku and plays
			// ken_a at low pitch.
			if(kyori >20){
				rolly = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
				tra.localRotation = Quaternion.Euler(0, rolly, 0);
				kaku = Mathf.Atan2(zakuropos.x-mypos.x, zakuropos.z -mypos.z) * Mathf.Rad2Deg;
				GetComponent<AudioSource>().pitch=0.2f;
				audioSource.PlayOneShot(ken_a);
			}			
			// The uzu child spins -15 degrees per frame, stops emitting at 200 and shrinks 0.2 per
			// axis each later frame until it is destroyed at 241.
			th++;if(th<240){
				gekiZ.transform.Rotate(0, 0, -15.0f);}
			if(th==200){gekiZ.GetComponent<ParticleSystem> ().Stop();}
			if(th>200){kasoku-=0.02f;
				gekiZ.GetComponent<Transform> ().localScale-=new Vector3(0.2f,0.2f,0.2f);}
			if(th>240){
				th=0;kasoku=0.0f;
				Destroy (gekiZ.gameObject);
				cube.GetComponent<SkinnedMeshRenderer> ().material.color=new Color(1,1,1,1);
				GetComponent<BoxCollider> ().enabled=true;
				ani=20;anime.SetInteger ("ani", ani);
				patan=310;}
			break;
		case 310:
			// After 101 frames the second-loop approach resumes.
			td++;
			if (td >100) {
				td=0;
				ani=10;anime.SetInteger ("ani", ani);
				patan=200;}
			break;
		// The body slides 0.5 per frame for 36 frames along the kaku read in state 80. Starting
		// 1000 with td at 100 skips its td 60 sound, and the fade begins 61 frames later.
		case 900:
			tdk++;
			tra.localPosition+=new Vector3(Mathf.Sin (kakua*Mathf.PI/180)*0.5f,
			                               0,Mathf.Cos (kakua*Mathf.PI/180)*0.5f);
			if(tdk >35){
				tdk=0;
				td=100;
				patan=1000;
			}
			break;
		case 1000:
			td++;
			if(td==60){
				GetComponent<AudioSource>().pitch=1.0f;
				audioSource.PlayOneShot(taore);
			}
			if (td >160) {
				// Each frame past 160 darkens every colour channel by 0.03, leaving alpha
				// unchanged.
				cube.GetComponent<SkinnedMeshRenderer> ().material.color-=new Color(0.03f,0.03f,0.03f,0);
				}
			// Frame 200 sets the meinsc fields, and the boss object is destroyed after 230.
			if(td==200){
				mein.GetComponent<meinsc> ().con=3;
				mein.GetComponent<meinsc> ().sitai=0;
				mein.GetComponent<meinsc> ().patang=0;
			}
			if (td >230) {
				Destroy (gameObject);
			}
			break;
		}
	}
	void OnTriggerStay (Collider atari) {
		// Hits only register once patan is 20 or more, so states 0, 1 and 10 ignore the player.
		// tda, tdb and tdk block a repeat hit from the same weapon until the knockback in state 85
		// resets them.
		if (atari.gameObject.tag == "jikikena" && tda==0 && patan>=20) {
			ta=0;
			patan=80;
			life-=10;tda=1;
		}
		if (atari.gameObject.tag == "jikikenb" && tdb==0 && patan>=20) {
			ta=0;
			patan=80;
			// These tags cost 30 against 10 for jikikena. From 400 life, 14 such hits reach 0.
			life-=30;tdb=1;
		}
		if (atari.gameObject.tag == "jikikeri" && tdk==0 && patan>=20) {
			ta=0;
			patan=80;
			life-=30;tdk=1;
		}
	}
}
