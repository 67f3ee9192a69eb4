// Stands in for the Unity engine: Transform and RectTransform (every object's transform is one).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent)
        {
            Unlink();
            parentTransform = newParent;
            if (newParent is null)
            {
                Engine.sceneRoots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
        }

        /// <summary>Takes the object out of its parent's children, or out of the root lists.</summary>
        internal void Unlink()
        {
            if (parentTransform is null)
            {
                Engine.sceneRoots.Remove(gameObject);
                Engine.persistentRoots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
        }

        public int childCount => children.Count;

        /// <summary>Moves this transform to the end of its parent's children (drawn in front).</summary>
        public void SetAsLastSibling()
        {
            if (!(parentTransform is null))
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The child at path "A/B/C", inactive ones included. No scene file is written, so the
        /// stand-in stands in for the scene: a missing child is made on lookup, active, except
        /// that a scene's pane ("Pane..." right under the scene root: PaneInfo, not Panel) starts
        /// inactive, as the scene's panes are hidden until shown.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => c.name == part);
                if (next is null)
                {
                    var made = new GameObject(part);
                    made.transform.SetParent(t);
                    made.SetActive(!(t.parentTransform is null && part.StartsWith("Pane") && part.Length > 4 && char.IsUpper(part[4])));
                    next = made.transform;
                }
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get; set; }

        /// <summary>No rotation or scale: the parent's position plus the local one.</summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition { get; set; }
    }
}
