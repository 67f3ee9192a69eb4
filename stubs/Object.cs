// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Set once a Destroy has taken effect; such an object then compares equal to null.</summary>
        internal bool destroyed;

        public virtual string name { get; set; }

        // Unity's null: a destroyed object compares equal to null, as a missing one does.
        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null))
            {
                Engine.pendingDestroys.Add(obj);
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        /// <summary>Clones the object's GameObject (name + "(Clone)", component types, children) under parent.</summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = Clone(source, source.name + "(Clone)", parent);
            return original is Component component ? clone.GetComponent(component.GetType()) : clone;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        static GameObject Clone(GameObject source, string name, Transform parent)
        {
            var pairs = new List<(GameObject source, GameObject clone)>();
            GameObject clone = CloneTree(source, name, pairs);
            clone.transform.SetParent(parent);
            // Components once the whole tree is in place, children first, so the components'
            // serialized fields find the cloned children.
            foreach (var (from, to) in pairs)
            {
                foreach (Component component in from.components)
                {
                    if (!to.components.Any(c => c.GetType() == component.GetType()))
                    {
                        to.AddComponent(component.GetType());
                    }
                }
            }
            return clone;
        }

        static GameObject CloneTree(GameObject source, string name, List<(GameObject, GameObject)> pairs)
        {
            var clone = new GameObject(name);
            clone.SetActive(source.activeSelf);
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, child.name, pairs).transform.SetParent(clone.transform);
            }
            pairs.Add((source, clone));
            return clone;
        }

        /// <summary>The T's on active objects of the loaded scene and the DontDestroyOnLoad objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject root in Engine.Roots)
            {
                Collect(root, found);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Object
        {
            if (!go.activeSelf)
            {
                return;
            }
            if (go is T self)
            {
                found.Add(self);
            }
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>The object (or the component's object) becomes a root that survives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.Unlink();
            go.transform.parentTransform = null;
            Engine.persistentRoots.Add(go);
        }
    }
}
