/*
 * Holds an animated object in a patan state machine; on its own it only sets the Animator's "ani"
 * to -1 and idles. Nothing in this class sets patan to 20 or 1000. State 20 detaches the object
 * and glides it to the world origin. State 1000 resets its pose, plays "ani" 1000 and waits for
 * meinsc.dankai to equal 10. Any frame with dankai between 100 and 120 destroys it, whatever state
 * it is in.
 */
using UnityEngine;

public class setusc : MonoBehaviour
{
    public int patan;
    public int ani;

    public GameObject mein;
    public GameObject bossD;

    float kaku;
    float kasoku;

    public meinsc mm;

    void Start()
    {
        mein = GameObject.Find("mein");
        
        mm = mein.GetComponent<meinsc>();
    }

    void Update()
    {
        Vector3 mypos = transform.position;
        switch (patan)
        {
            case 0:
                patan = 10;
                break;
            case 10:
                GetComponent<Animator>().SetInteger("ani", -1);
                patan = 11;
                break;
            case 11:
                break;
            case 20:
                // After detaching, localPosition is in world coordinates, so the glide heads
                // toward the world origin that kaku was aimed at.
                transform.parent = null;
                kaku = Mathf.Atan2(0 - mypos.x, 0 - mypos.z) * Mathf.Rad2Deg;
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, kaku, 0));
                patan = 21;
                break;
            case 21:
                // Each step is 0.6 minus kasoku, and kasoku grows by 0.015 a frame, so the steps
                // shrink from 0.6 to about 0 over 41 frames, covering roughly 12 units.
                GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kaku * Mathf.PI / 180.0f) * (0.6f - kasoku), 0.0f, Mathf.Cos(kaku * Mathf.PI / 180.0f) * (0.6f - kasoku));
                if (kasoku < 0.6f)
                {
                    kasoku += 0.015f;
                }
                else
                {
                    kasoku = 0.0f;
                    patan = 30;
                }
                break;
            case 30:
                break;
            case 50:
                break;
            case 1000:
                GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
                GetComponent<Transform>().localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                GetComponent<Animator>().SetInteger("ani", 1000);
                patan = 1001;
                break;
            case 1001:
                if(mm.dankai == 10)
                {
                    Destroy(gameObject);
                }
                break;
        }

        if(mm.dankai >= 100 && mm.dankai <= 120)
        {
            Destroy(gameObject);
        }
    }
}
