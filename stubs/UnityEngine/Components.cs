// Stand-in for the Unity engine: animation, sound, rendering, UI text and Debug.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Made on first use, so that a copy of a prefab keeps values of its own.
        Dictionary<string, float> values;

        public void SetBool(string name, bool value) => Set(name, value ? 1 : 0);
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetTrigger(string name) => Set(name, 1);
        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) => values != null && values.TryGetValue(name, out var v) ? v : 0;

        void Set(string name, float value) => (values ??= new Dictionary<string, float>())[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public static class Debug
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
