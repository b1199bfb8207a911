// Stand-in for Unity's built-in components and assets (Camera, Canvas, CanvasGroup, AudioSource, AudioClip, Sprite),
// written from the calls in src/: not Unity's code. No renderer and no sound output: clips and sprites are blank
// placeholders of a given length or size.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>
        /// The scene's camera
        /// </summary>
        public static Camera main
        {
            get { return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    /// <summary>
    /// Plays no sound: isPlaying stays true until the clip's length has passed
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return clip != null && Engine.Clock - playedAt < clip.length; }
        }

        public void Play()
        {
            playedAt = Engine.Clock;
        }
    }

    /// <summary>
    /// A blank placeholder clip of the given length in seconds
    /// </summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// A blank placeholder sprite of the given size
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect;

        public Sprite(float width, float height)
        {
            rect = new Rect(0, 0, width, height);
        }
    }
}
