/*
 * Moves this object 0.8 units per frame along heading kakuT degrees while sinking 0.02, starts
 * particles on frame 3, destroys itself after frame 150.
 */
using UnityEngine;

public class gunsc : MonoBehaviour {

	int t;
	public float kakuT;
	public Transform tra;

	void Start () {
		tra = this.GetComponent<Transform>();
	}

	void Update () {
		tra.localPosition += new Vector3(Mathf.Sin(kakuT*Mathf.PI/180) * 0.8f,-0.02f,Mathf.Cos(kakuT*Mathf.PI/180) * 0.8f);

		t += 1;
		if(t == 3){
			this.GetComponent<ParticleSystem>().enableEmission = true;
		}
		if(t > 150){
			Destroy(this.gameObject);
		}
	}
}
