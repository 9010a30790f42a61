// Stand-in for Unity's engine (Unity is not rebuilt): Transform, a hierarchy of local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }

		public Vector3 position
		{
			get { return par == null ? localPosition : par.TransformPoint(localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? localRot : par.rotation * localRot; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value.Normalized(); }
		}
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } }
		/// <summary>
		/// Multiplies the parent's and its own scale axis by axis and ignores rotation between
		/// them, unlike Unity, whose lossyScale comes from the full matrix and so differs when a
		/// rotated parent has non-uniform scale.
		/// </summary>
		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }

		// Like Unity's `parent =`: the world position, rotation and scale are kept.
		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, par)) return;
			var pos = position; var rot = rotation; var scale = lossyScale;
			bool was = go.activeInHierarchy;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null && p.go.asset) Engine.MakeAsset(go);
			Engine.ActiveChanged(go, was);
		}

		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToList().GetEnumerator(); }

		public void Translate(Vector3 translation) { position += rotation * translation; }

		public Vector3 TransformPoint(Vector3 p)
		{
			var v = localPosition + localRot * Vector3.Scale(localScale, p);
			return par == null ? v : par.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par != null) p = par.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRot) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
