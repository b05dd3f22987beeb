// Stand-in for the Unity engine: the host's part, the frame loop, contacts, prefabs and scenes by build index.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // What the start lays out for each build index.
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(int Tick, int Phase, Action Act)> _due = new List<(int, int, Action)>();
        static int _tick;

        // Phase 0: invokes, 1: destroys, 2: scene loads; each at the end of the frame it falls due in.
        internal static void Later(float t, int phase, Action act)
        {
            _due.Add((_tick + (int)Math.Round(t / Time.deltaTime), phase, act));
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            _tick++;
            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                behaviour.Started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours(true))
                Send(behaviour, "FixedUpdate");
            foreach (Rigidbody body in Objects.SelectMany(o => o.Components).OfType<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours(true))
                Send(behaviour, "Update");
            for (int phase = 0; phase < 3; phase++)
            {
                var now = _due.Where(d => d.Phase == phase && d.Tick <= _tick).ToList();
                _due.RemoveAll(now.Contains);
                now.ForEach(d => d.Act());
            }
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().Where(b => b.enabled && b.Started == started).ToList();
        }

        // Collider a entered trigger b.
        public static void Enter(Collider a, Collider b)
        {
            if (!a.enabled || !b.enabled || !a.gameObject.Live || !b.gameObject.Live)
                return;
            foreach (MonoBehaviour behaviour in a.gameObject.Components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnTriggerEnter", b);
            foreach (MonoBehaviour behaviour in b.gameObject.Components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnTriggerEnter", a);
        }

        // Keeps an object and its children only to be cloned: not live.
        public static void Prefab(GameObject prefab)
        {
            prefab.Unlive();
        }

        internal static void Load(int buildIndex)
        {
            foreach (GameObject live in Objects.ToList())
                live.Unlive();
            Scenes[buildIndex]();
        }

        internal static void Send(object target, string message, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.Log($"{e.GetType().Name} in {target.GetType().Name}.{message}: {e.Message}");
            }
        }
    }
}
