/*
 * Launches the object along heading kakuT with a speed that fades out, then homes it toward the
 * "zakuro" object, and shrinks and destroys it after about 200 frames.
 */
using UnityEngine;

public class bossBtatumakisc : MonoBehaviour {
    private int t;
    public float kakuT;
    private float speed = 0.5f;
	private float speedb;
    private float kakuN;
    public GameObject zakuro;
    public Transform tra;
    void Start () {
        zakuro = GameObject.Find("zakuro");
		tra = GetComponent<Transform>();
	}
	
	
	void Update () {
        Vector3 mypos = this.transform.position;
        Vector3 zakuropos = zakuro.transform.position;
        // Heading is in degrees, with sin for x and cos for z, so a kakuT of 0 moves along +z.
        tra.localPosition += new Vector3(Mathf.Sin(kakuT * Mathf.PI / 180) * speed, 0, Mathf.Cos(kakuT * Mathf.PI / 180) * speed);
        kakuN = Mathf.Atan2(zakuropos.x - mypos.x, zakuropos.z - mypos.z) * Mathf.Rad2Deg;
		tra.localPosition += new Vector3(Mathf.Sin(kakuN * Mathf.PI / 180) * speedb, 0, Mathf.Cos(kakuN * Mathf.PI / 180) * speedb);
        this.transform.Rotate(0, 0, -15);
		t++;
        if (t < 25){
            // Speed falls 0.02 per frame, so 0.5 reaches about 0.02 at t=24 before being set to
            // zero.
            speed -= 0.02f;
        }
        if (t == 25){
            speed = 0;
        }
		if(t > 20 && speedb < 0.16f){
			speedb += 0.005f;
		}
		
		if(t == 180){
			GetComponent<SphereCollider>().enabled = false;
			GetComponent<ParticleSystem>().Stop ();
		}
        if (t > 180){
			tra.localScale -= new Vector3(0.05f, 0.05f, 0.05f);
		}
        if(t > 200){
            Destroy(this.gameObject);
        }
	}
}
