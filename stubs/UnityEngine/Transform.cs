// Stand-in for the engine's transform: position and rotation in a parent hierarchy (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// This stub has no scale. Unity's TransformPoint and world position also apply the parent's
	/// scale.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		Quaternion local = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Quaternion localRotation { get { return local; } set { local = value.Normalized(); } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				// Only the parent link changes here, and localPosition and localRotation are kept,
				// so the world position moves. Unity's parent setter keeps the world position
				// instead.
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? local : parentTransform.rotation * local; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = local * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			forward = worldPosition - position;
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.name == name && !c.destroyed);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return gameObject;
			foreach (Transform child in children.ToArray())
				foreach (GameObject g in child.Hierarchy())
					yield return g;
		}
	}
}
