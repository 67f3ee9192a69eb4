// Stands in for the Unity engine: GameObject, and the adding of components. No scene file is
// written, so adding a component also stands in for the scene's wiring of its fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>A new root object of the loaded scene.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object's transform is a RectTransform, so code may use it as either.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                Engine.sceneRoots.Add(this);
            }
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// The first component that is a T; when there is none and T is a concrete component type,
        /// one is added (the stand-in stands in for the scene), else null.
        /// </summary>
        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component found = components.FirstOrDefault(type.IsInstanceOfType);
            if (found is null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                found = AddComponent(type);
            }
            return found;
        }

        /// <summary>Only searches.</summary>
        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the [RequireComponent] types first, then the component; fills its null
        /// [SerializeField] and public fields (Unity serializes both), then calls its Awake.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(require.Type.IsInstanceOfType))
                {
                    AddComponent(require.Type);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            FillSerializedFields(component);
            Engine.Call(component, "Awake");
            return component;
        }

        /// <summary>Component types whose fields are being filled: guards against endless recursion.</summary>
        static readonly HashSet<Type> filling = new HashSet<Type>();

        static void FillSerializedFields(Component component)
        {
            Type type = component.GetType();
            filling.Add(type);
            try
            {
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        {
                            FillField(component, field);
                        }
                    }
                }
            }
            finally
            {
                filling.Remove(type);
            }
        }

        /// <summary>A null field gets a child named after it; a null array gets 10 elements; null elements get "field[i]".</summary>
        static void FillField(Component owner, FieldInfo field)
        {
            Type type = field.FieldType;
            if (type.IsArray && IsEngineType(type.GetElementType()))
            {
                var array = (Array)field.GetValue(owner);
                if (array is null)
                {
                    array = Array.CreateInstance(type.GetElementType(), 10);
                    field.SetValue(owner, array);
                }
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) is null)
                    {
                        array.SetValue(Make(owner, type.GetElementType(), field.Name + "[" + i + "]"), i);
                    }
                }
            }
            else if (IsEngineType(type) && field.GetValue(owner) is null)
            {
                field.SetValue(owner, Make(owner, type, field.Name));
            }
        }

        static bool IsEngineType(Type type)
        {
            return type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(AudioClip) || typeof(Component).IsAssignableFrom(type);
        }

        static object Make(Component owner, Type type, string name)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite(name);
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(name);
            }
            if (type != typeof(GameObject) && (type.IsAbstract || filling.Contains(type)))
            {
                return null;
            }
            // A child of that name already there (e.g. cloned with its object) is used.
            Transform child = owner.transform.children.FirstOrDefault(c => c.name == name);
            if (child is null)
            {
                child = new GameObject(name).transform;
                child.SetParent(owner.transform);
            }
            return type == typeof(GameObject) ? child.gameObject : (object)child.gameObject.GetComponent(type);
        }

        internal override void DestroyNow()
        {
            transform.Unlink();
            MarkDestroyed();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }

        /// <summary>An active object by name, or by path "A/B" from a root; null when there is none.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject root in Engine.Roots)
            {
                GameObject found = name.Contains("/") ? Follow(root, parts) : Search(root, name);
                if (!(found is null))
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject Search(GameObject go, string name)
        {
            if (!go.activeSelf)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.transform.children)
            {
                GameObject found = Search(child.gameObject, name);
                if (!(found is null))
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject Follow(GameObject root, string[] parts)
        {
            Transform t = root.activeSelf && root.name == parts[0] ? root.transform : null;
            for (int i = 1; i < parts.Length && !(t is null); i++)
            {
                t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeSelf);
            }
            return t?.gameObject;
        }
    }
}
