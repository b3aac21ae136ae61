// Stand-in for the Unity engine (not Unity itself): the built-in components that src/ uses.
// Nothing is drawn or heard: their state is what host/ prints.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() => Engine.Played.Add(gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
    }

    // Particles are not simulated: only whether the system plays.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame or fixed step.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
