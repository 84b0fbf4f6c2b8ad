// Stand-in for Unity's engine (UnityEngine): audio sources and clips keep their settings; nothing
// sounds.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
    }

    /// <summary>
    /// A clip of a given length in seconds, set where the clip is made.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float minDistance { get; set; } = 1;
        public float maxDistance { get; set; } = 500;
        public AudioRolloffMode rolloffMode { get; set; }

        public void Play()
        {
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }
}
