/*
 * Moves a projectile 0.6 units a frame along heading kakuT (in degrees, from +z toward +x) while
 * spinning it 15 degrees a frame about z. Its particles and collider switch on at frame 3, and it
 * is destroyed after 151 frames; kakuT is not set in this class.
 */
using UnityEngine;

public class syurisc : MonoBehaviour
{
    int t;//フレームカウント
    public float kakuT;
    public Transform tra;

    // Use this for initialization
    void Start()
    {
        tra = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, -15f);
        tra.localPosition += new Vector3(Mathf.Sin(kakuT * Mathf.PI / 180.0f) * 0.6f, 0.0f, Mathf.Cos(kakuT * Mathf.PI / 180.0f) * 0.6f);
        t++;
        if (t == 3)
        {
            GetComponent<ParticleSystem>().enableEmission = true;
            GetComponent<SphereCollider>().enabled = true;
        }
        if (t > 150)
        {
            Destroy(gameObject);
        }
    }
}
