/*
 * Runs a single body through a patan state machine similar to mukadeXsc's, but without any chain
 * links or mae following. After start-up it spins 10 degrees a frame in both the rising and the
 * chasing states. OnTriggerStay accepts hits from state 10 onward. A fatal hit increments
 * bossDsc.taosi and shrinks the body away; other hits push it back 0.4 units a frame for 15
 * frames, compared with mukadeXsc's 0.2 units for 5 frames.
 */
using UnityEngine;

/// <summary>
/// Spawner body for the centipede. It creates one head segment (ban 0), then rises from the ground
/// (state 9) and chases the player (state 10).
/// </summary>
public class mukadesc : MonoBehaviour
{
    public AudioClip dame;
    public AudioClip sini;
    private AudioSource audioSource;

    int td;
    float rolly;
    float kaku;
    float kakua;

    public int ban;
    public int life = 100;
    public GameObject zakuro;
    public GameObject bossD;
    public GameObject mukadeX;

    public GameObject mae;

    public GameObject siniefe;
    public GameObject kiriefe;

    private int patan;
    int tda;
    int tdb;
    public int tdk;

    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        zakuro = GameObject.Find("zakuro");
        bossD = GameObject.Find("bossD(Clone)");
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mypos = transform.position;
        Vector3 zakuropos = zakuro.transform.position;
        switch (patan)
        {
            case 0:
                name = "ban" + ban;
                patan = 2;
                break;
            case 2:
                // If the lookup in Start found nothing, this later lookup gives bossD(Clone)
                // another chance to be found before a death needs it.
                bossD = GameObject.Find("bossD(Clone)");
                patan = 3;
                break;
            case 3:
                GameObject atama = (GameObject)Instantiate(mukadeX, transform.position, transform.rotation);
                // The spawned segment is set to ban 0, so it takes the head path in mukadeXsc: it
                // spirals around bossD, spawns the rest of the chain and can be hit.
                atama.GetComponent<mukadeXsc>().ban = 0;

                patan = 9;
                break;
            case 9:
                // Rises 0.1 a frame while spinning. mypos was read before this frame's move, so
                // the body can pass y 0 by up to one step before the next frame snaps y back to 0
                // and starts the chase.
                rolly -= 10;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
                GetComponent<Transform>().localPosition += new Vector3(0.0f, 0.1f, 0.0f);
                if (mypos.y > 0.0f)
                {
                    GetComponent<Transform>().localPosition = new Vector3(mypos.x, 0.0f, mypos.z);
                    patan = 10;
                }
                break;
            case 10:
                rolly -= 10;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, rolly, 0));
                // The chase moves 0.1 on x and 0.15 on z per frame toward zakuro. It only stops
                // when a hit switches to state 80.
                kaku = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
                GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180.0f) * 0.1f, 0.0f, Mathf.Cos(kaku * Mathf.PI / 180.0f) * 0.15f);
                break;
            case 20:
              
                break;
            case 80:
                if(life > 0)
                {
                    GetComponent<AudioSource>().pitch = 1f;
                    audioSource.PlayOneShot(dame);
                    GetComponent<SphereCollider>().enabled = false;
                    patan = 85;
                }
                else
                {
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
                // tda goes from 1 to 16, giving 15 knockback frames and 6 units of push before the
                // flags clear and the collider is re-enabled.
                if(tda >= 1 || tdb >= 1 || tdk >= 1)
                {
                    tda++;
                    kakua = zakuro.GetComponent<zakurosc>().kaku;
                    GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180.0f) * 0.4f, 0.0f, Mathf.Cos(kakua * Mathf.PI / 180.0f) * 0.4f);
                    if (tda > 15)
                    {
                        tda = 0;
                        tdb = 0;
                        tdk = 0;
                        GetComponent<SphereCollider>().enabled = true;
                        patan = 10;
                    }
                }
                break;
            case 1000:
                td++;
                // Shrinks 0.01 a frame, plays this object's own particle system once at td 5 and
                // is destroyed at td 81.
                GetComponent<Transform>().localScale -= new Vector3(0.01f, 0.01f, 0.01f);
                if (td == 5)
                {
                    GetComponent<ParticleSystem>().Play();
                }
                if (td > 80)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }


    private void OnTriggerStay(Collider atari)
    {
        // No ban check here, unlike mukadeXsc, so this body can be hit whenever patan is 10 or
        // more; state 9, while it is still rising, is excluded.
        if (atari.gameObject.tag == "jikikena" && tda == 0 && patan >= 10)
        {
            patan = 80;
            life -= 10;
            tda = 1;
        }
        if (atari.gameObject.tag == "jikikenb" && tdb == 0 && patan >= 10)
        {
            patan = 80;
            life -= 30;
            tdb = 1;
        }
        if (atari.gameObject.tag == "jikikeri" && tdk == 0 && patan >= 10)
        {
            patan = 80;
            life -= 30;
            tdk = 1;
        }
    }
}
