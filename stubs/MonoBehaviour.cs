// Stands in for the Unity engine: MonoBehaviour, the base of the game's scripts.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Set when Start has been called (once, before the first Update).</summary>
        internal bool started;

        /// <summary>
        /// Calls the named method of this script (any visibility). An IEnumerator result runs as a
        /// coroutine: up to its first yield at once, as Unity does, then one step a frame. Any other
        /// return type is just called.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            if (Engine.Call(this, methodName) is IEnumerator routine)
            {
                Engine.StartRoutine(this, routine);
            }
        }
    }
}
