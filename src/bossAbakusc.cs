/*
 * Spins the effect 8 degrees per frame and grows it for 39 frames. At frame 130 it stops the
 * particles and collider, from 131 it shrinks while scale x is positive, and after frame 170 it is
 * destroyed.
 */
using UnityEngine;

public class bossAbakusc : MonoBehaviour {
	private int t;
	public Transform tra;

	// Use this for initialization
	void Start () {
		tra = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {

		transform.Rotate (0f,0f,8f);

		t++;
		if(t < 40){
			tra.localScale += new Vector3(0.1f, 0.1f, 0.1f);
		}
		if(t > 130){
			if(tra.localScale.x > 0f){
			tra.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
			}
		}
		if(t == 130){
			GetComponent<ParticleSystem>().Stop();
			GetComponent<SphereCollider>().enabled = false;
		}
		if(t > 170){
			Destroy (gameObject);
		}
	}

}
