// Stand-in for the Unity engine's built-in components the game's scripts touch: Animator, AudioSource,
// ParticleSystem, Renderer, Camera, physics bodies and Canvas. Plain state: nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The state last asked for, for a reader of the scene.</summary>
        public string state = "";
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Matrix4x4 projectionMatrix;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - explosionPosition;
            float distance = d.magnitude;
            if (distance > explosionRadius || distance == 0) return;
            velocity += d / distance * (explosionForce * (1 - distance / explosionRadius));
        }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Behaviour { }

    public static class Physics
    {
        /// <summary>The enabled colliders of active objects whose position lies within radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Imported by the game's scripts; no scene is ever loaded by name here.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Video
{
    /// <summary>Imported by the game's scripts; no video player is used.</summary>
    public class VideoPlayer : Behaviour { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>Imported by the game's scripts; no social platform is used.</summary>
    public class UserProfile { }
}
