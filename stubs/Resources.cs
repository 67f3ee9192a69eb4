// Stands in for the Unity engine: Resources and Sprite. No asset is shipped: a load gives a blank
// placeholder named after the path.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>A blank prefab named after the last part of the path, in no scene (it never gets Start or Update).</summary>
        public static Object Load(string path)
        {
            return new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
        }

        /// <summary>A blank AudioClip or Sprite named after the path when the type asks for one.</summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(AudioClip))
            {
                return new AudioClip(path);
            }
            if (type == typeof(Sprite))
            {
                return new Sprite(path);
            }
            return Load(path);
        }
    }

    /// <summary>A blank asset.</summary>
    public sealed class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
        }
    }
}
