// Stand-in for Unity's engine API: Transform with a real parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        // An all-zero quaternion becomes the identity.
        public Quaternion localRotation { get => lr; set => lr = value.Normalized(); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        internal Vector3 Point(Vector3 p)
        {
            var r = lp + lr * Vector3.Scale(ls, p);
            return parentTransform is null ? r : parentTransform.Point(r);
        }

        internal Vector3 InversePoint(Vector3 p)
        {
            if (parentTransform is object) p = parentTransform.InversePoint(p);
            return Vector3.Scale(Quaternion.Inverse(lr) * (p - lp), Inverse(ls));
        }

        static Vector3 Inverse(Vector3 s) => new Vector3(1 / s.x, 1 / s.y, 1 / s.z);
        internal Vector3 lossyScale => parentTransform is null ? ls : Vector3.Scale(parentTransform.lossyScale, ls);

        public Vector3 position
        {
            get => parentTransform is null ? lp : parentTransform.Point(lp);
            set => lp = parentTransform is null ? value : parentTransform.InversePoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? lr : parentTransform.rotation * lr;
            set { var q = value.Normalized(); localRotation = parentTransform is null ? q : Quaternion.Inverse(parentTransform.rotation) * q; }
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        // Keeps the world pose, as `transform.parent = x` does in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (ReferenceEquals(value, parentTransform)) return;
                for (var p = value; p is object; p = p.parentTransform) if (p == this) return;
                var pos = position; var rot = rotation; var scale = lossyScale;
                Host.Change(gameObject, () =>
                {
                    parentTransform?.children.Remove(this);
                    parentTransform = value;
                    value?.children.Add(this);
                    position = pos;
                    rotation = rot;
                    ls = value is null ? scale : Vector3.Scale(scale, Inverse(value.lossyScale));
                });
            }
        }

        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the List exception here, unlike Unity's "Transform child
        /// out of bounds" error.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = lr * q;
            else rotation = q * rotation;
        }
    }
}
