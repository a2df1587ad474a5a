// A plain stand-in for the Unity engine (not Unity): animation clips that play by name over scaled
// time, and sounds that play for their length. Nothing is drawn or heard.
namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop }

    public enum QueueMode { CompleteOthers, PlayNow }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode;
        /// <summary>
        /// Every state lasts one second here, whatever its clip; Unity takes the length from the
        /// clip.
        /// </summary>
        public float speed = 1, length = 1, time;
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> states = new();
        readonly List<AnimationState> queue = new();
        AnimationState current;

        /// <summary>
        /// An unknown name makes a new state here; Unity gives null for it.
        /// </summary>
        public AnimationState this[string name] =>
            states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };

        // The clip playing now, or null.
        public string playing => current?.name;
        public bool isPlaying => current != null;
        public bool IsPlaying(string name) => current?.name == name;

        public void Play(string name)
        {
            queue.Clear();
            Start(this[name]);
        }

        public void PlayQueued(string name, QueueMode mode)
        {
            if (mode == QueueMode.PlayNow) Start(this[name]);
            else queue.Add(this[name]);
        }

        public void Stop()
        {
            queue.Clear();
            current = null;
        }

        void Start(AnimationState s)
        {
            s.time = 0;
            current = s;
        }

        internal void Tick(float dt)
        {
            if (current != null && (current.time += dt * current.speed) >= current.length)
            {
                if ((current.wrapMode == WrapMode.Default ? wrapMode : current.wrapMode) == WrapMode.Loop) current.time -= current.length;
                else current = null;
            }
            if (current == null && queue.Count > 0)
            {
                Start(queue[0]);
                queue.RemoveAt(0);
            }
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; Unity takes the length from the audio data.
        /// </summary>
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        float left;

        public bool isPlaying => left > 0;
        public void Play() => left = clip == null ? 0 : clip.length;

        internal void Tick(float dt)
        {
            if (!AudioListener.pause) left -= dt;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
