// Stands in for the Unity engine: AudioSource and AudioClip (no sound is played).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        float level = 1f;

        /// <summary>Kept within 0..1, as Unity does.</summary>
        public float volume
        {
            get => level;
            set => level = Mathf.Clamp(value, 0f, 1f);
        }

        public bool mute { get; set; }

        public AudioClip clip { get; set; }

        /// <summary>No sound is played.</summary>
        public void Play()
        {
        }
    }

    /// <summary>A blank asset.</summary>
    public sealed class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }
}
