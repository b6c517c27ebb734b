// Stand-in for Unity's physics and animation components (Unity engine): Collider, BoxCollider, MeshCollider,
// CharacterController, Rigidbody, ForceMode, Animator. No simulation: they hold their values (trigger contacts are
// delivered by whoever plays the engine's part).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public partial class BoxCollider : Collider
    {
    }

    public partial class MeshCollider : Collider
    {
    }

    public partial class CharacterController : Collider
    {
        public Vector3 center { get; set; }

        public bool isGrounded { get; private set; }

        // Plain stand-in: moves the transform; a downward motion stops on an endless floor at the current height.
        public CollisionFlags Move(Vector3 motion)
        {
            isGrounded = motion.y <= 0f;
            if (isGrounded)
            {
                motion.y = 0f;
            }
            transform.position += motion;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    public partial class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public void Sleep()
        {
        }

        public void WakeUp()
        {
        }

        // Plain stand-in: nothing is simulated.
        public void AddForce(Vector3 force, ForceMode mode)
        {
        }
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public partial class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        /// <summary>Stand-in: the last state asked for by Play or CrossFade.</summary>
        public string LastState { get; private set; }

        public void Play(string stateName)
        {
            LastState = stateName;
        }

        public void Play(string stateName, int layer)
        {
            LastState = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            LastState = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            LastState = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            LastState = stateName;
        }
    }
}
