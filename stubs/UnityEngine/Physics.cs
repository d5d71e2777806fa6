// Stand-in for Unity's physics, not Unity's code: a Rigidbody of which only the spin is used, and
// a Rigidbody2D that rests until its first push and then falls under gravity. No colliders are
// simulated; CircleCollider2D.sharedMaterial only holds its bounciness.
using System;

namespace UnityEngine
{
    public enum ForceMode { Impulse, VelocityChange }

    public enum ForceMode2D { Impulse }

    public class Rigidbody : Component
    {
        public float angularDrag = 0.05f, maxAngularVelocity = 7;
        public Vector3 angularVelocity;

        /// <summary>VelocityChange adds the torque as it is; Impulse divides it by a mass of 1.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;

        internal override void Step(float dt)
        {
            angularVelocity *= Math.Max(0, 1 - angularDrag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            // Slow bodies sleep, as PhysX puts them to sleep: the spin is then exactly 0.
            if (angularVelocity.magnitude < 0.1f)
                angularVelocity = Vector3.zero;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt / Mathf.Deg2Rad, angularVelocity) * transform.rotation;
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1, angularVelocity;
        public Vector2 velocity;
        bool moving;

        /// <summary>An impulse: force ÷ mass is added to the velocity.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            moving = true;
            velocity += force / mass;
        }

        internal override void Step(float dt)
        {
            if (!moving)
                return;
            velocity += new Vector2(0, -9.81f) * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class CircleCollider2D : Component
    {
        public PhysicsMaterial2D sharedMaterial;
    }
}
