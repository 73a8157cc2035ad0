// Stand-in for the Unity engine's legacy animation, audio and sprites (UnityEngine): blank clips
// with a name and a length; playing lasts the clip's length.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public bool isLooping;
    }

    public class AnimationState
    {
        public float speed = 1;
        internal string name;
        internal AnimationClip clip;
    }

    /// <summary>Play plays clip; it is playing for the clip's length over its state's speed, unless it loops.</summary>
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        AnimationClip playing;
        float playedAt;
        public AnimationClip clip;

        public AnimationState this[string name]
        {
            get { return states.FirstOrDefault(s => s.name == name); }
        }

        public bool isPlaying
        {
            get
            {
                AnimationState state = states.FirstOrDefault(s => s.clip == playing);
                return playing != null && (playing.isLooping || Time.time - playedAt < playing.length / (state == null ? 1 : state.speed));
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public AnimationClip GetClip(string name)
        {
            return this[name]?.clip;
        }

        public void Play()
        {
            playing = clip;
            playedAt = Time.time;
        }

        public void Stop()
        {
            playing = null;
        }

        internal override void Cloned()
        {
            states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed }).ToList();
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Plays on unscaled time; a source that is not muted prints its name when it plays.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity;
        public AudioClip clip;
        public bool mute;

        public bool isPlaying
        {
            get { return clip != null && Time.unscaledTime - startedAt < clip.length; }
        }

        public void Play()
        {
            startedAt = Time.unscaledTime;
            if (!mute)
            {
                Debug.Log("sound: " + name);
            }
        }

        public void Stop()
        {
            startedAt = float.NegativeInfinity;
        }
    }
}
