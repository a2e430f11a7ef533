// Stand-in for the Unity engine: the player loop. The start builds a scene, then calls Frame once
// a frame with the keys held in it: Awake and Start come before a behaviour's first frame, then
// every overlapping pair of colliders gets OnTriggerStay, then every Update runs, and what was
// destroyed goes at the end of the frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<GameObject> doomed = new List<GameObject>();

		/// <summary>The names of the clips started in the last frame.</summary>
		public static readonly List<string> played = new List<string>();

		/// <summary>Empties the scene, the input and the random seed, for a new run.</summary>
		public static void Reset()
		{
			all.Clear();
			doomed.Clear();
			played.Clear();
			Input.Feed(new string[0]);
			Input.Feed(new string[0]);
			Random.rng = new System.Random(1);
			RenderSettings.skybox = null;
		}

		/// <summary>Keeps an object out of the scene, as a prefab: not updated, found or collided.</summary>
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
		}

		public static void Frame(IEnumerable<string> keys)
		{
			Input.Feed(keys);
			played.Clear();
			List<GameObject> scene = all.Where(g => g.live).ToList();
			foreach (MonoBehaviour b in Scripts(scene).Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				b.Send("Awake");
			}
			foreach (MonoBehaviour b in Scripts(scene).Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				b.Send("Start");
			}
			List<Collider> colliders = scene.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.enabled || !b.enabled) continue;
					if ((a.transform.position - b.transform.position).magnitude >= a.reach + b.reach) continue;
					foreach (MonoBehaviour s in a.gameObject.GetComponents<MonoBehaviour>()) s.Send("OnTriggerStay", b);
					foreach (MonoBehaviour s in b.gameObject.GetComponents<MonoBehaviour>()) s.Send("OnTriggerStay", a);
				}
			}
			foreach (MonoBehaviour b in Scripts(scene).Where(b => b.started).ToList())
			{
				if (b.enabled) b.Send("Update");
			}
			foreach (GameObject g in doomed) Remove(g);
			doomed.Clear();
		}

		static IEnumerable<MonoBehaviour> Scripts(List<GameObject> scene) => scene.SelectMany(g => g.GetComponents<MonoBehaviour>());

		internal static void Doom(GameObject go)
		{
			doomed.Add(go);
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (Transform child in go.transform) Remove(child.gameObject);
			go.transform.parent?.children.Remove(go.transform);
			all.Remove(go);
		}

		/// <summary>Instantiate: copies the hierarchy into the scene at a world placement, with no parent.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(original, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c) ((Component)pair.Value).CopyFrom(c, map);
			}
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
			{
				b.awoken = true;
				b.Send("Awake");
			}
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			map[original] = copy;
			foreach (Component c in original.components)
			{
				Component d = c is Transform ? copy.transform : (Component)System.Activator.CreateInstance(c.GetType());
				if (!(c is Transform)) copy.Attach(d);
				map[c] = d;
			}
			foreach (Transform child in original.transform.children)
			{
				copy.transform.Adopt(Clone(child.gameObject, map).transform);
			}
			return copy;
		}
	}
}
