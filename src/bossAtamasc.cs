using UnityEngine;

public class bossAtamasc : MonoBehaviour {
	private int t;
	public float kakuT;
	public Transform tra;

	// Use this for initialization
	void Start () {
		tra = GetComponent<Transform>();

	}
	
	// Update is called once per frame
	void Update () {
		// Flies 0.6 per frame along kakuT, which the boss sets right after spawning; shrinks from
		// frame 101 and is destroyed after frame 150, about 90 units travelled.
		tra.localPosition += new Vector3(Mathf.Sin(kakuT * Mathf.PI / 180) * 0.6f, 0f, Mathf.Cos(kakuT * Mathf.PI / 180) * 0.6f);

		t++;
		if(t > 100){
			tra.localScale += new Vector3(-0.01f, -0.01f, -0.01f);
		}
		
		if(t > 150){
			Destroy (gameObject);
		}
	}

}
