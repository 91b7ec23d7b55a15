// Stand-in for the Unity engine: physics, rendering, sound and animation components, assets,
// enums and inspector attributes. Nothing is drawn and nothing is heard.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        internal Rigidbody2D Body()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        /// <summary>
        /// The collider's center is its transform's position; there is no offset like the one
        /// Unity's colliders have.
        /// </summary>
        internal Vector2 Center()
        {
            return transform.position;
        }

        internal virtual Vector2 HalfSize() { return Vector2.zero; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius()
        {
            Vector3 scale = transform.lossyScale;
            return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
        }
    }

    public class Collision2D
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    /// <summary>Plays nothing; a clip counts as playing for its length.</summary>
    public class AudioSource : Behaviour
    {
        double _until = -1;

        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get { return _until > Engine._time; } }

        public void Play() { _until = Engine._time + (clip != null ? clip.length : 0f); }
        public void Stop() { _until = -1; }
    }

    /// <summary>Keeps its speed; animates nothing.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void Stop() { }
    }

    /// <summary>Holds no clips, so it is never playing.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
    }

    /// <summary>A blank placeholder sprite.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A silent placeholder clip.</summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second unless set; in Unity, length comes from the audio data and
        /// can't be set.
        /// </summary>
        public float length = 1f;
    }

    /// <summary>A blank placeholder texture.</summary>
    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored, where Unity allocates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class TextAsset : Object
    {
        readonly string _text;

        public TextAsset(string text) { _text = text; }

        public string text { get { return _text; } }
    }

    /// <summary>
    /// Each enum holds only a few of the members Unity defines.
    /// </summary>
    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum RuntimePlatform { LinuxPlayer, Android }
    public enum SystemLanguage { English, Russian }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute
    {
        public int order { get; set; }
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public SpaceAttribute(float height = 8) { this.height = height; }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Takes one type, where Unity's RequireComponent also accepts two or three.
        /// </summary>
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
