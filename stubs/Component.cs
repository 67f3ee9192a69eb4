// Stands in for the Unity engine: Component and Behaviour.
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        /// <summary>As GameObject.GetComponent: a missing concrete component is added.</summary>
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Only searches: this object and its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            return Search<T>(gameObject);
        }

        static T Search<T>(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return default;
            }
            T found = go.GetComponents<T>().FirstOrDefault();
            for (int i = 0; found == null && i < go.transform.childCount; i++)
            {
                found = Search<T>(go.transform.GetChild(i).gameObject);
            }
            return found;
        }

        internal override void DestroyNow()
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only stores the flag, whereas Unity also calls OnEnable or
        /// OnDisable on the script.
        /// </summary>
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }
}
