// Stand-in for Unity 4's built-in components and attributes (UnityEngine): plain sphere physics,
// an audio device that prints its one-shots, cameras and the legacy particle components.
using System;

namespace UnityEngine
{
    /// <summary>A sphere of the given radius around the object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    /// <summary>Moves its object by velocity (world units a second) each physics step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute && clip) Engine.Print("sound: " + clip.name);
        }
    }

    public class Camera : Behaviour { }

    public class ParticleRenderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleAnimator : Component
    {
        public float sizeGrow;
        public Vector3 force;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
