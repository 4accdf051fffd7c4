// Stand-in for Unity's Transform: local position, rotation and scale under a parent, world values
// derived from the parent chain. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p; rotation = r;
            }
        }

        // Sets the parent without keeping the world pose (building a hierarchy, copying one).
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) { parent = p; return; }
            _parent?.children.Remove(this);
            _parent = p;
            _parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        /// <summary>
        /// Read-only in this stub, as is forward, whereas Unity lets a script set both.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 e) => Rotate(e.x, e.y, e.z);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }
}
