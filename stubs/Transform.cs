// Stand-in for the Unity engine: Transform, with a real hierarchy. World position and rotation
// come from the parents' position, rotation and scale; setting parent keeps the world placement.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1f, 1f, 1f);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => localPos; set => localPos = value; }

		public Quaternion localRotation { get => localRot; set => localRot = value; }

		public Vector3 localScale { get => localScl; set => localScl = value; }

		public Vector3 position
		{
			get => parentTransform is null ? localPos : parentTransform.TransformPoint(localPos);
			set => localPos = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRot : parentTransform.rotation.Times(localRot);
			set => localRot = parentTransform is null ? value : parentTransform.rotation.Inverse().Times(value);
		}

		internal Vector3 lossyScale => parentTransform is null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				localScl = value is null ? s : Vector3.Divide(s, value.lossyScale);
			}
		}

		internal Vector3 TransformPoint(Vector3 p) => position + rotation.Turn(Vector3.Scale(lossyScale, p));

		internal Vector3 InverseTransformPoint(Vector3 p) => Vector3.Divide(rotation.Inverse().Turn(p - position), lossyScale);

		/// <summary>Turns in local space, by Euler angles in degrees.</summary>
		public void Rotate(float x, float y, float z)
		{
			localRot = localRot.Times(Quaternion.Euler(x, y, z));
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			Transform t = (Transform)src;
			localPos = t.localPos;
			localRot = t.localRot;
			localScl = t.localScl;
		}

		/// <summary>Hangs a copied child under its copied parent with the original's local placement.</summary>
		internal void Adopt(Transform child)
		{
			child.parentTransform = this;
			children.Add(child);
		}
	}
}
