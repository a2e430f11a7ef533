/*
 * Plays or fades two AudioSources on this object. Setting narasu with bgm 1 or 2 starts that track
 * once and clears narasu. With bgm 0, both tracks lose 0.02 volume per frame, then stop and are
 * reset to 0.6.
 */
using UnityEngine;

public class bgmsc : MonoBehaviour {

	private AudioSource[] sources;
	public bool narasu = false;
	public int bgm;
	
	
	// Use this for initialization
	void Start () {
		sources = gameObject.GetComponents<AudioSource>() ;
	}
	
	// Update is called once per frame
	void Update () {
		if(narasu){
			if(bgm == 0){
				sources[0].volume -= 0.02f;
				sources[1].volume -= 0.02f;
				//少しずつ減っていって聞こえなくなる
				if(GetComponent<AudioSource>().volume <= 0){
					sources[0].Stop();
					sources[1].Stop();
					sources[0].volume = 0.6f;
					sources[1].volume = 0.6f;
					narasu = false;
				}
			}
			if(bgm == 1){
				sources[0].Play();
				narasu = false;
				}
			if(bgm == 2){
				sources[1].Play();
				narasu = false;
				}
			}
	}
}
