/*
 * A pickup that waits on the ground and heals zakuro when zakuro comes within 0.8 units. After
 * that it follows zakuro's position for 49 frames and then destroys itself. If no one collects it,
 * it turns overbright at t 480 and is removed at t 620.
 */
using UnityEngine;

public class onigirisc : MonoBehaviour
{
    public AudioClip kaihuku;
    private AudioSource audioSource;
    public int t;
    public int patan;
    public float kyori;
    public GameObject mein;
    public GameObject zakuro;
    public GameObject lifebaa;
    public Transform tra;

    // Use this for initialization
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        mein = GameObject.Find("mein");
        zakuro = GameObject.Find("zakuro");
        lifebaa = GameObject.Find("life");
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
                // t only advances while meinsc.patang is 10, so the expiry timer pauses in any
                // other state.
                if (mein.GetComponent<meinsc>().patang == 10)
                {
                    t++;
                }
                // Only x and z enter the distance, so height differences do not prevent
                // collection.
                kyori = Mathf.Sqrt(Mathf.Pow(zakuropos.z - mypos.z, 2) + Mathf.Pow(zakuropos.x - mypos.x, 2));
                if (kyori < 0.8f)
                {
                    // t restarts so that case 10 can count its own 49 frames from zero.
                    t = 0;
                    audioSource.PlayOneShot(kaihuku);
                    GetComponent<MeshRenderer>().enabled = false;
                    GetComponent<ParticleSystem>().Play();
                    GetComponent<Light>().enabled = true;
                    // Heals 3 only when the player has at least 1 life, so a dead player is not
                    // revived. zakurosc caps life at 10.
                    if (zakuro.GetComponent<zakurosc>().life >= 1)
                    {
                        zakuro.GetComponent<zakurosc>().life += 3;
                        // The life bar's x scale is set to 100 for each life point.
                        lifebaa.GetComponent<Transform>().localScale = new Vector3(100 * zakuro.GetComponent<zakurosc>().life, 100, 1);
                    }
                    patan = 10;
                }
                if(t == 480)
                {
                    // Exact equality means the colour change happens on a single frame, just once.
                    GetComponent<MeshRenderer>().material.color = new Color(3f,3f,3f,1f);
                }
                if(t >= 620)
                {
                    patan = 100;
                }
                break;
            case 10:
                tra.localPosition = new Vector3(zakuropos.x, 0.0f, zakuropos.z);
                t++;
                if (t > 48)
                {
                    patan = 100;
                }
                break;
            case 100:
                Destroy(gameObject);
                break;
        }
    }
}
