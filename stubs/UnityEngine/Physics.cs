// Stand-in for the Unity engine, not Unity: sphere colliders, triggers, rays and straight-walking agents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>The radius of the sphere this collider fills.</summary>
        internal abstract float reach { get; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float reach
        {
            // Unity scales the radius by the largest absolute world scale, parents included; this
            // stub takes the object's own local scale, without absolute values.
            get { return radius * Math.Max(transform.localScale.x, Math.Max(transform.localScale.y, transform.localScale.z)); }
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        internal override float reach { get { return radius; } }
        /// <summary>
        /// The whole motion is applied here, passing through colliders, where Unity's
        /// CharacterController stops against them.
        /// </summary>
        public void Move(Vector3 motion) { transform.position = transform.position + motion; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Live()
        {
            return Component.all.OfType<Collider>().Where(c => c.isActiveAndEnabled && c.reach > 0).ToArray();
        }

        /// <summary>Every collider whose sphere the segment enters from outside, triggers included.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction * (1 / direction.magnitude);
            foreach (Collider c in Live())
            {
                Vector3 to = c.transform.position - origin;
                if (to.magnitude < c.reach) continue;
                float along = to.x * dir.x + to.y * dir.y + to.z * dir.z;
                float miss = to.sqrMagnitude - along * along;
                if (along >= 0 && miss <= c.reach * c.reach && along - Math.Sqrt(c.reach * c.reach - miss) <= maxDistance)
                    hits.Add(new RaycastHit { collider = c });
            }
            return hits.ToArray();
        }

        /// <summary>Sends OnTriggerEnter, Stay and Exit for pairs of which at least one is a trigger.</summary>
        internal static void TriggerPass()
        {
            Collider[] live = Live();
            var now = new HashSet<(Collider, Collider)>();
            // Unlike Unity, no Rigidbody is needed: any two live colliders, at least one of them a
            // trigger, raise the messages.
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if ((live[i].isTrigger || live[j].isTrigger)
                        && (live[i].transform.position - live[j].transform.position).magnitude < live[i].reach + live[j].reach)
                        now.Add((live[i], live[j]));
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray()) Send("OnTriggerExit", pair);
            foreach (var pair in now) Send(touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair);
            touching = now;
        }

        internal static void Forget() { touching.Clear(); }

        static void Send(string message, (Collider a, Collider b) pair)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) m.SendMessage(message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) m.SendMessage(message, pair.a);
        }
    }

    /// <summary>Walks straight toward its destination; there is no navmesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasDestination;
        bool stopped;

        public bool SetDestination(Vector3 target) { destination = target; hasDestination = true; return true; }
        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        internal void Walk()
        {
            if (stopped || !hasDestination || !isActiveAndEnabled) return;
            Vector3 left = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = left.magnitude <= step ? destination : transform.position + left * (step / left.magnitude);
        }
    }
}
