/*
 * Knocks the object back when tagged hits touch it. OnTriggerStay subtracts life and arms one of
 * three counters. Update then slides the object each frame until that counter runs out.
 */
using UnityEngine;

public class a_tesuto : MonoBehaviour {

	/// <summary>
	/// tda, tdb and tdk are each 0 while idle. A hit sets one of them to 1 and Update counts it up,
	/// so a nonzero counter both times the push and blocks another hit of the same tag.
	/// </summary>
	public int tda;					//途中経過０＝待機中
	public int tdb;
	public int tdk;
	float kakua;

	public GameObject zakuro;
	public int life = 100;

	void  Start ()
	{
		zakuro = GameObject.Find("zakuro");
	}

	void  Update ()
	{

		if(tda >= 1){							//風車こちらに飛んでくる
			tda++;
			kakua = zakuro.GetComponent<zakurosc>().kaku;
			// Sine of the angle feeds x and cosine feeds z, so 0 degrees moves along +z. The
			// counter runs 2 to 6, giving five pushes of 0.3 along zakuro's kaku before it resets.
			GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.3f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * 0.3f);
			
			if(tda > 5){
				tda = 0;
			}
		}

		if(tdb >= 1){				//投げ物　風車移動
			tdb++;
			Vector3 mypos = transform.position;
			Vector3 zakuropos = zakuro.transform.position;
			kakua = Mathf.Atan2 (zakuropos.x - mypos.x , zakuropos.z - mypos.z) * Mathf.Rad2Deg;
			// Atan2 gives the heading toward zakuro, and the negative factor turns it into eight
			// pushes of 0.4 away from zakuro (tdb 2 to 9).
			GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * -0.4f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * -0.4f);
			
			if(tdb > 5){
				tdb = 0;
			}
		}

		if(tdk >= 1){						//敵の投げ物に弾かれ跳ね返ってくる
			tdk++;
			kakua = zakuro.GetComponent<zakurosc>().kaku;
			// Eight pushes of 0.5 along zakuro's kaku, as tdk counts 2 to 9.
			GetComponent<Transform>().localPosition += new Vector3(Mathf.Sin(kakua * Mathf.PI / 180) * 0.5f, 0f, Mathf.Cos(kakua * Mathf.PI / 180) * 0.5f);
			
			if(tdk > 8){
				tdk = 0;
			}
		}
		
	}
	
	void OnTriggerStay (Collider atari)					//当たり判定
	{												//		剣が当たったときtda tdbがたつ
		if(atari.gameObject.tag == "jikikena" && tda == 0){
			life -= 10;
			tda = 1;
		}
		if(atari.gameObject.tag == "jikikenb" && tdb == 0){
			life -= 30;
			tdb = 1;
		}
		if(atari.gameObject.tag == "jikikeri" && tdk == 0){
			life -= 30;
			tdk = 1;
		}
	}

}
