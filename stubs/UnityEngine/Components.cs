// Stand-in for the Unity engine's components and assets that have no engine behind them here: no
// renderer, physics, particle or sound device. They keep the values the scripts set and read.
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    /// <summary>
    /// Its one clip plays for half a second of game time.
    /// </summary>
    public class Animation : Component
    {
        float end = -1;

        public bool isPlaying
        {
            get { return Time.time < end; }
        }

        public bool Play()
        {
            end = Time.time + 0.5f;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class PhysicMaterial : Object
    {
        public float bounciness;
    }

    /// <summary>
    /// Keeps mass and velocity; nothing simulates the flight.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
    }

    /// <summary>
    /// A shape the ball can meet; a trigger is passed through. The host reports the contacts.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A contact with a solid collider: the other object.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// A blank picture: no renderer here.
    /// </summary>
    public class Texture2D : Object
    {
        byte[] data;

        public Texture2D(int width, int height)
        {
            data = new byte[width * height * 3];
        }

        public byte[] EncodeToJPG()
        {
            return data;
        }
    }
}
