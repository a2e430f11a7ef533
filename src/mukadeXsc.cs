/*
 * Drives one segment of a linked chain of enemy objects through a per-frame state machine held in
 * patan. Each segment renames itself "ban"+ban and finds the object named for the previous index
 * as mae. While ban is 6 or less it also spawns the next segment under mein with ban+1, so the
 * chain grows from the head outward. Segment 0 spirals out around bossD, then alternately creeps
 * toward zakuro and dashes at it; every later segment replays mae's position from ten frames
 * earlier, so it trails it. Only segment 0 takes hits, and once it reaches state 1000 each
 * follower copies that state from its mae, so the shrink-and-sink removal runs down the chain.
 */
using UnityEngine;

public class mukadeXsc : MonoBehaviour
{
    public AudioClip dassyu;
    public AudioClip dame;
    public AudioClip sini;
    private AudioSource audioSource;

    /// <summary>
    /// ta counts frames inside the chase and pause states, tm is the write index into the position
    /// history, and td counts frames of the removal state.
    /// </summary>
    int ta;
    int tm;
    int td;
    float rolly;
    float kaku;
    float kakua;
    float kasoku;
    float kaiten;
    float rr;
    float mmx;
    float mmz;

    public int ban;
    public int life = 100;
    public GameObject mein;
    public GameObject zakuro;
    public GameObject bossD;
    public GameObject mukadeX;
    public GameObject mukade_a;
    public GameObject mukade_b;

    public GameObject mae;
 
    /// <summary>
    /// itix and itiz hold 20 recorded x and z positions of mae; a follower reads the entry ten
    /// slots behind tm to lag ten frames.
    /// </summary>
    float[] itix;
    float[] itiz;
    public GameObject siniefe;
    public GameObject kiriefe;
    /// <summary>
    /// patan values: 0, 2 and 3 are start-up, 10 is the spiral, 15, 16 and 17 are the chase, 50 is
    /// following, 80 is a hit, 85 is knockback and 1000 is removal.
    /// </summary>
    private int patan;
    /// <summary>
    /// tda, tdb and tdk each become 1 when their tag lands a hit, blocking repeat hits from that
    /// tag until knockback clears them.
    /// </summary>
    int tda;
    int tdb;
    public int tdk;
    public Transform tra;

    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        mein = GameObject.Find("mein");
        zakuro = GameObject.Find("zakuro");
        bossD = GameObject.Find("bossD(Clone)");
        itix = new float[20];
        itiz = new float[20];
        tra = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mypos = transform.position;
        Vector3 zakuropos = zakuro.transform.position;
        switch (patan)
        {
            case 0:
                // The new name is what lets the next segment locate this one with GameObject.Find.
                name = "ban" + ban;
                patan = 2;
                break;
            case 2:
                if(ban != 0)
                {
                    // mae stays null on the head; only segments with ban other than 0 reach case
                    // 50, which reads it.
                    mae = GameObject.Find("ban" + (ban - 1));
                }
                
                patan = 3;
                break;
            case 3:
                if(ban <= 6)
                {
                    // Example: the head (ban 0) spawns ban 1, and so on until ban 6 spawns ban 7,
                    // which spawns nothing, giving 8 segments.
                    GameObject tugi = (GameObject)Instantiate(mukadeX, transform.position, transform.rotation);
                    tugi.transform.parent = mein.transform;
                    tugi.GetComponent<mukadeXsc>().ban = ban + 1;
                }
                if(ban == 0)
                {
                    mukade_a.GetComponent<MeshRenderer>().enabled = true;
                    mukade_a.GetComponent<ParticleSystem>().enableEmission = true;
                    kaiten = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg - 180;
                    mukade_a.GetComponent<MeshRenderer>().material.color = new Color(1.0f, 0.4f, 0.5f, 1.0f);
                    kaiten = 180;
                    patan = 10;
                }
                else
                {
                    mukade_b.GetComponent<MeshRenderer>().enabled = true;
                    mukade_b.GetComponent<ParticleSystem>().enableEmission = true;
                    if (ban % 2 == 0)
                    {
                        mukade_b.GetComponent<MeshRenderer>().material.color = new Color(1.0f, 0.4f, 0.5f, 1.0f);
                    }
                    patan = 50;
                }
                
                break;
            case 10:
                Vector3 bossDpos = bossD.transform.position;
                rolly = Mathf.Atan2(bossDpos.x - mypos.x, bossDpos.z - mypos.z) * Mathf.Rad2Deg;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly - 90, 0));
                // The radius rr grows by 0.08 and the angle kaiten by 5 degrees each frame, so the
                // head traces an outward spiral centred on bossD; rr passes 4.0 after about 50
                // frames, roughly 250 degrees of turn.
                rr += 0.08f;
                kaiten += 5;
                mmx = rr * Mathf.Sin(Mathf.Deg2Rad * kaiten) + bossDpos.x;
                mmz = rr * Mathf.Cos(Mathf.Deg2Rad * kaiten) + bossDpos.z;
                tra.localPosition = new Vector3(mmx, 0.0f, mmz);
               
                if (rr > 4.0f)
                {
                    // The collider stays off during the spiral, so the head cannot be hit until it
                    // starts chasing.
                    GetComponent<SphereCollider>().enabled = true;
                    patan = 15;
                }
                break;
            case 15:
                rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
                kaku = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
                // Steps toward zakuro by 0.15 on x and 0.16 on z per frame; kaku is in degrees and
                // is converted to radians for Sin and Cos.
                GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180.0f) * 0.15f, 0.0f, Mathf.Cos(kaku * Mathf.PI / 180.0f) * 0.16f);
                ta++;
                // After 121 frames of creeping the head stops for 6 frames in case 16, turning to
                // face zakuro, then dashes.
                if (ta > 120)
                {
                    ta = 0;
                    patan = 16;
                }
                break;
            case 16:
                rolly = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
                ta++;
                if (ta > 5)
                {
                    ta = 0;
                    GetComponent<AudioSource>().pitch = 1f;
                    audioSource.PlayOneShot(dassyu);
                    // The dash direction is fixed at its start. Speed begins at 0.3 and drops by
                    // 0.01 a frame, so the dash lasts about 30 frames and covers about 4.65 units
                    // before returning to the creep.
                    kasoku = 0.3f;
                    kaku = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
                    patan = 17;
                }
                break;
            case 17:
                GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180.0f) * kasoku, 0.0f, Mathf.Cos(kaku * Mathf.PI / 180.0f) * kasoku);
                kasoku -= 0.01f;
                if (kasoku <= 0.0f)
                {
                    patan = 15;
                }
                break;
            case 50:
                Vector3 maepos = mae.transform.position;
                rolly = Mathf.Atan2(maepos.x - mypos.x, maepos.z - mypos.z) * Mathf.Rad2Deg;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));

                // The current position of mae is stored at tm; once ten entries exist, this
                // segment jumps to the one stored ten frames earlier.
                itix[tm] = maepos.x;
                itiz[tm] = maepos.z;
                if(tm >= 10)
                {
                    GetComponent<Transform>().localPosition = new Vector3(itix[tm - 10], 0f, itiz[tm - 10]);
                }

                tm++;
                int tsa = 0;
                // At tm 20 the newest ten entries (slots 10 to 19) move down to slots 0 to 9 and
                // tm returns to 10, so tm-10 still means ten frames ago and the arrays never
                // overflow. Example: at tm 19 the segment reads slot 9; on the next frame it
                // writes slot 10 and reads slot 0, which now holds the old slot 10.
                if (tm == 20)
                {
                    for (int i = 1; i <= 10; i++)
                    {
                        itix[0 + tsa] = itix[10 + tsa];
                        itiz[0 + tsa] = itiz[10 + tsa];
                        tsa++;
                    }
                    tsa = 0;
                    tm = 10;
                }
                // Reading the predecessor's private patan is allowed because both are mukadeXsc;
                // this is how removal passes from the head down the chain.
                if(mae.GetComponent<mukadeXsc>().patan == 1000)
                {
                    patan = 1000;
                }
                break;
            case 80:
                // OnTriggerStay has already subtracted the damage, so life here is after the hit.
                // Example: from 100, ten hits of 10 or four hits of 30 reach zero or less.
                if (life > 0)
                {
                    GetComponent<AudioSource>().pitch = 1f;
                    audioSource.PlayOneShot(dame);
                    GetComponent<SphereCollider>().enabled = false;
                    patan = 85;
                }
                else
                {
                    // Death disables the collider for good, spawns two effects parented to this
                    // object, plays sini at a lower pitch and increments taosi on bossD's bossDsc.
                    ta = 0;
                    GetComponent<SphereCollider>().enabled = false;
                    GameObject siniE = (GameObject)Instantiate(siniefe, transform.position, transform.rotation);
                    siniE.transform.parent = transform;
                    siniE.GetComponent<Transform>().localPosition = new Vector3(0.0f, 0.5f, 0.0f);
                    siniE.GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(90.0f, 0.0f, 0.0f));

                    GameObject kiriE = (GameObject)Instantiate(kiriefe, transform.position, transform.rotation);
                    kiriE.GetComponent<Transform>().localPosition = new Vector3(mypos.x, mypos.y + 1.5f, mypos.z - 0.5f);
                    kiriE.transform.parent = transform;
                    float rand = Random.Range(0f, 180f);
                    kiriE.GetComponent<ParticleSystem>().startRotation = rand;
                    GetComponent<AudioSource>().pitch = 0.8f;
                    audioSource.PlayOneShot(sini);

                    bossD.GetComponent<bossDsc>().taosi++;
                    patan = 1000;
                }
                break;
            case 85:
                // The flag that caused the hit is still set, so knockback starts at once. tda
                // rises from 1 to 6 over 5 frames, pushing 0.2 units a frame along zakuro's kaku
                // (1.0 unit in total), then all flags clear, the collider returns and the chase
                // resumes.
                if(tda >= 1 || tdb >= 1 || tdk >= 1)
                {
                    tda++;
                    kakua = zakuro.GetComponent<zakurosc>().kaku;
                    tra.localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180.0f) * 0.2f, 0.0f, Mathf.Cos(kakua * Mathf.PI / 180.0f) * 0.2f);
                    if (tda > 5)
                    {
                        tda = 0;
                        tdb = 0;
                        tdk = 0;
                        GetComponent<SphereCollider>().enabled = true;
                        patan = 15;
                    }
                }
                break;
            case 1000:
                td++;
                // Shrinks by 0.015 on each axis every frame. Particle emission stops at td 5,
                // sinking of 0.01 a frame starts after td 15, and the object is destroyed at td
                // 81.
                tra.localScale -= new Vector3(0.015f, 0.015f, 0.015f);
                if (td == 5)
                {
                    mukade_a.GetComponent<ParticleSystem>().enableEmission = false;
                    mukade_b.GetComponent<ParticleSystem>().enableEmission = false;
                }
                if(td > 15)
                {
                    tra.localPosition -= new Vector3(0f, 0.01f, 0f);
                }
                if (td > 80)
                {
                    Destroy(gameObject);
                }
                break;
        }
        
    }

    /// <summary>
    /// Only the head (ban 0) reacts, and only from state 10 onward. Each tag has its own flag, so a
    /// tag that stays in contact cannot subtract life again each physics step, while different tags
    /// touching together each deal their damage. jikikena removes 10 life; jikikenb and jikikeri
    /// remove 30.
    /// </summary>
    void OnTriggerStay(Collider atari)
    {
        if (atari.gameObject.tag == "jikikena" && tda == 0 && patan >= 10 && ban == 0)
        {
            // Resetting ta means that when knockback returns to state 15, the creep timer starts
            // fresh.
            ta = 0;
            patan = 80;
            life -= 10;
            tda = 1;
        }
        if (atari.gameObject.tag == "jikikenb" && tdb == 0 && patan >= 10 && ban == 0)
        {
            ta = 0;
            patan = 80;
            life -= 30;
            tdb = 1;
        }
        if (atari.gameObject.tag == "jikikeri" && tdk == 0 && patan >= 10 && ban == 0)
        {
            ta = 0;
            patan = 80;
            life -= 30;
            tdk = 1;
        }
    }
}
