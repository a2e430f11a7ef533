/*
 * Animates a short-lived effect whose style is chosen by patan, counting frames in t. Styles 0 to
 * 2 grow it each frame, turn off its collider at frame 10, fade its sprite and then destroy it.
 */
using UnityEngine;

public class bossCken : MonoBehaviour {
	int t;
	public int patan;
	void Start () {
	
	}
	void Update () {
		switch (patan) {
		case 0:
			GetComponent<Transform>().localScale+=new Vector3(0.1f,0,0);
			t++;
			if(t==4){GetComponent<SpriteRenderer>().color=new Color(0,0,0,0.8f);}
			if(t==10){GetComponent<BoxCollider>().enabled=false;}
			// From the 0.8 alpha set at frame 4, dropping 0.02 per frame reaches 0 at t=90, before
			// removal after 100.
			if(t>50){GetComponent<SpriteRenderer>().color+=new Color(0,0,0,-0.02f);}
			if(t>100){Destroy(gameObject);}
			break;
		case 1:
			GetComponent<Transform>().localScale+=new Vector3(0.05f,0.05f,0.05f);
			t++;
			if(t==10){GetComponent<SphereCollider>().enabled=false;}
			if(t>30){GetComponent<SpriteRenderer>().color+=new Color(0,0,0,-0.05f);}
			if(t>50){Destroy(gameObject);}
			break;
		case 2:
			GetComponent<Transform>().localScale+=new Vector3(0.05f,0.05f,0.05f);
			t++;
			if(t==4){GetComponent<SpriteRenderer>().color=new Color(0,0,0,0.8f);}
			if(t==10){GetComponent<SphereCollider>().enabled=false;}
			if(t>30){GetComponent<SpriteRenderer>().color+=new Color(0,0,0,-0.05f);}
			if(t>50){Destroy(gameObject);}
			break;
		// State 20 leaves the object unchanged.
		case 20:break;

		}
	}
}
