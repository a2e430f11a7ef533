// Stand-in for the Bloom image effect of Unity's standard assets: it holds the intensity that
// kamerasc sets and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour
	{
		public float bloomIntensity;
	}
}
