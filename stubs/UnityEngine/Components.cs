// Stand-in for the Unity engine's built-in components: plain holders of the state that the scripts
// set and the host reads (cameras, canvas, animator, audio, renderers, colliders, lights, particles,
// navigation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect;
        public float scaleFactor = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;

        /// <summary>Plays the clip on a new "One shot audio" object at the position; with no clip lengths here, it stays until the scene changes.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var source = new GameObject("One shot audio").AddComponent<AudioSource>();
            source.transform.position = position;
            (source.clip, source.volume) = (clip, volume);
            source.Play();
        }
    }

    public class Material : Object { }

    public class Mesh : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public void BakeMesh(Mesh mesh) { }
    }

    public class LineRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>Host member: the box around the object's position that Physics.Raycast tests.</summary>
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Collision { }

    public class Light : Behaviour { }

    public class ParticleSystem : Component { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
