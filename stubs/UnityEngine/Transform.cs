// Stand-in for the Unity engine (UnityEngine), a plain stand-in: Transform, the position,
// rotation and scale of an object within its parent, and the hierarchy of children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation
        {
            get => localRot;
            set => localRot = value.Normalized();
        }

        public Vector3 localEulerAngles
        {
            get => localRot.eulerAngles;
            set => localRot = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRot : parentTransform.rotation * localRot;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// Internal in this stub, so scripts in other assemblies can't read it, unlike Unity, where
        /// lossyScale is a public read-only property.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform is null)
                Host.RemoveRoot(this);
            else
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is null)
                Host.AddRoot(this);
            else
                newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 p = newParent is null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Divide(scale.x, p.x), Divide(scale.y, p.y), Divide(scale.z, p.z));
            }
            Host.ActiveChanged(gameObject, was);
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>
        /// Internal in this stub, unlike Unity, where TransformPoint is public and any script can
        /// call it.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = localScale;
            Vector3 inParent = localPosition + localRot * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            return parentTransform is null ? inParent : parentTransform.TransformPoint(inParent);
        }

        /// <summary>
        /// Internal in this stub, unlike Unity, where InverseTransformPoint is public.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 inParent = parentTransform is null ? world : parentTransform.InverseTransformPoint(world);
            Vector3 p = Quaternion.Inverse(localRot) * (inParent - localPosition);
            Vector3 s = localScale;
            return new Vector3(Divide(p.x, s.x), Divide(p.y, s.y), Divide(p.z, s.z));
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // A child by name, or a path of names ("a/b"); inactive children are found too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                if (next is null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) => Find(path);

        public void Rotate(float x, float y, float z) => localRotation = localRot * Quaternion.Euler(x, y, z);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        // Moves along the object's own axes, by world units.
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 1e-6f)
                rotation = Quaternion.LookRotation(forward, Vector3.up);
        }
    }
}
