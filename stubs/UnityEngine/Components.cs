// Stand-in for Unity's 2D physics, renderers, animator and audio components (the Unity engine is
// not here). No physics engine is rebuilt: Rigidbody2D.velocity moves its transform every frame,
// AddForce adds to the velocity, FreezeAll stops it; no gravity or collisions. The others hold
// what is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Behaviour
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// Adds the force straight to velocity, while Unity's default force mode scales it by mass
        /// and the physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force; }

        internal void Simulate(float dt)
        {
            // Stops only when both axes are frozen, while Unity freezes each axis on its own.
            if ((constraints & RigidbodyConstraints2D.FreezePosition) == RigidbodyConstraints2D.FreezePosition) return;
            transform.localPosition = transform.localPosition + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour { }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        public Material material;
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public bool useWorldSpace = true;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        /// <summary>
        /// Plays nothing, unlike Unity.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
