// Stand-in for the Unity engine's built-in components and assets that the game's scripts touch: Camera,
// Canvas, AudioSource, AudioListener, AudioClip, Animator, Renderer, SpriteRenderer, Material, Font,
// TextMesh, TextAsset and UnityEngine.UI's Image. Nothing is drawn or played: they keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>How many one-shot sounds it was asked to play.</summary>
        public int oneShotsPlayed;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShotsPlayed++;
            Debug.Log("AudioSource plays " + clip?.name + " at " + volumeScale);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Material : Object { }

    public class Font : Object
    {
        public Material material;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer { }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    [RequireComponent(typeof(Renderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public int fontSize;
        public TextAnchor anchor;
        public Color color = Color.white;
    }

    public class TextAsset : Object { }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }
}
