// Stand-in for the Unity engine: axis-aligned colliders, the character controller, line casts and the
// navigation agent. Nothing here is a physics engine: it is only what src/ relies on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;

        internal Vector3 centre { get { return transform.position; } }
        internal virtual Vector3 half { get { return new Vector3(); } }

        internal bool Overlaps(Vector3 otherCentre, Vector3 otherHalf)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(centre[i] - otherCentre[i]) >= half[i] + otherHalf[i])
                    return false;
            return true;
        }

        /// <summary>Whether the segment from a to b crosses this box.</summary>
        internal bool Crosses(Vector3 a, Vector3 b)
        {
            float enter = 0, leave = 1;
            for (int i = 0; i < 3; i++)
            {
                float min = centre[i] - half[i], max = centre[i] + half[i], d = b[i] - a[i];
                if (Math.Abs(d) < 1e-7f)
                {
                    if (a[i] < min || a[i] > max)
                        return false;
                    continue;
                }
                float t0 = (min - a[i]) / d, t1 = (max - a[i]) / d;
                enter = Math.Max(enter, Math.Min(t0, t1));
                leave = Math.Min(leave, Math.Max(t0, t1));
                if (enter > leave)
                    return false;
            }
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        internal override Vector3 half { get { return size * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector3 half { get { return new Vector3(radius, radius, radius); } }
    }

    /// <summary>
    /// In this stub a capsule has no size of its own: it keeps Collider's zero half-extent.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
    }

    public class CharacterController : Collider
    {
        HashSet<Collider> inside = new HashSet<Collider>();

        public float radius { get; set; } = 0.5f;
        internal override Vector3 half { get { return new Vector3(radius, radius, radius); } }

        /// <summary>Moves by speed times deltaTime on x and z; a move into a solid collider is refused
        /// and reported to this object's OnControllerColliderHit.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            Vector3 from = transform.position;
            // As in Unity, the y of speed is dropped, but no gravity is added here.
            Vector3 to = from + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            Collider wall = Physics.Colliders().FirstOrDefault(c => c != this && !c.isTrigger
                && c.Overlaps(to, half) && !c.Overlaps(from, half));
            // Here a blocked step leaves the position unchanged, whereas Unity's controller slides
            // along what it hits.
            if (wall != null)
            {
                Engine.SendAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = wall });
                return false;
            }
            transform.position = to;
            return true;
        }

        /// <summary>Both objects get OnTriggerEnter when this controller begins to overlap a trigger.</summary>
        internal void TouchTriggers()
        {
            if (!enabled)
                return;
            HashSet<Collider> now = new HashSet<Collider>(Physics.Colliders()
                .Where(c => c != this && c.isTrigger && c.Overlaps(transform.position, half)));
            foreach (Collider trigger in now.Where(c => !inside.Contains(c)).ToList())
            {
                Engine.SendAll(trigger.gameObject, "OnTriggerEnter", this);
                Engine.SendAll(gameObject, "OnTriggerEnter", trigger);
            }
            inside = now;
        }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders() { return Engine.Live<Collider>().Where(c => c.enabled); }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return Colliders().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Crosses(start, end));
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget, stopped;

        public float speed { get; set; } = 3.5f;

        public Vector3 destination
        {
            get { return hasTarget ? target : transform.position; }
            set { target = value; hasTarget = true; }
        }

        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        public bool Warp(Vector3 newPosition)
        {
            // Here Warp always returns true. Unity's returns false when the position cannot be
            // placed on the NavMesh.
            transform.position = newPosition;
            hasTarget = false;
            return true;
        }

        /// <summary>Walks straight to the destination and faces it.</summary>
        internal void Walk(float deltaTime)
        {
            // The agent walks in a straight line toward the target and passes through any
            // collider, whereas Unity's agent follows a path over the baked NavMesh.
            Vector3 way = target - transform.position;
            float distance = way.magnitude;
            if (!enabled || stopped || !hasTarget || distance < 1e-4f)
                return;
            float step = speed * deltaTime;
            transform.position = step >= distance ? target : transform.position + way * (step / distance);
            if (Math.Abs(way.x) + Math.Abs(way.z) > 1e-4f)
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
        }
    }
}
