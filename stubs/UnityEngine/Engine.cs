// A plain stand-in for Unity's engine loop, written for this project; not Unity's code.
// The host (example/) drives it: Frame runs one frame, Prefab takes an object out of the scene,
// Touch says who touches whom, and LoadScene and Quit are recorded for the host to act on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> pendingDestroys = new List<GameObject>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        internal static float time;
        internal static float physicsTime; // scaled time that the physics steps have not yet taken
        internal const float fixedStep = 0.02f; // Unity's default Time.fixedDeltaTime

        public static string sceneToLoad;
        public static bool quit;

        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(go => !go.destroyed && go.activeInHierarchy);
        }

        public static IEnumerable<GameObject> All()
        {
            return objects.Where(go => !go.destroyed && !go.isPrefab);
        }

        public static void Frame(float seconds, params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            float step = seconds * Time.timeScale;
            time += step;
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    // Awake and OnEnable are never called in this stub, unlike Unity, which calls
                    // them before Start.
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            Timer timer;
            while ((timer = invokes.Where(t => t.due <= time).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                if (timer.rate > 0)
                {
                    timer.due += timer.rate;
                }
                else
                {
                    invokes.Remove(timer);
                }
                Call(timer.owner, timer.method);
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.stopped && coroutine.resumeAt <= time)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.stopped);
            // Physics in fixed steps of 0.02 s, as many as the scaled time asks, each after FixedUpdate.
            for (physicsTime += step; physicsTime > fixedStep - 0.001f; physicsTime -= fixedStep)
            {
                // FixedUpdate runs here, after the frame's Update, invokes and coroutines; Unity
                // runs its fixed steps before Update.
                foreach (MonoBehaviour behaviour in behaviours.ToList())
                {
                    if (behaviour.started && Runs(behaviour))
                    {
                        Call(behaviour, "FixedUpdate");
                    }
                }
                foreach (Rigidbody2D body in Live().SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList())
                {
                    if (!body.isKinematic && body.simulated)
                    {
                        body.velocity = body.velocity * (1 / (1 + body.drag * fixedStep));
                        // No gravity and no collisions are applied; in Unity a Rigidbody2D falls
                        // under gravity by default.
                        body.transform.position += body.velocity * fixedStep;
                    }
                }
            }
            foreach (GameObject go in pendingDestroys.ToList())
            {
                Remove(go);
            }
            pendingDestroys.Clear();
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.stopped = true;
                Debug.Log(e);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Any yielded value but WaitForSeconds, a nested coroutine included, resumes next
            // frame; Unity waits for a yielded coroutine to finish.
            coroutine.resumeAt = time + (wait == null ? 0 : wait.seconds);
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || info.GetParameters().Length != args.Length)
            {
                return;
            }
            try
            {
                info.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs a script's exception and goes on with the frame.
                Debug.Log(e.InnerException);
            }
        }

        static void Remove(GameObject go)
        {
            foreach (GameObject child in go.children.ToList())
            {
                Remove(child);
            }
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent?.gameObject.children.Remove(go);
            objects.Remove(go);
            behaviours.RemoveAll(b => b.gameObject == go);
            invokes.RemoveAll(t => t.owner.gameObject == go);
            coroutines.ForEach(c => c.stopped |= c.owner.gameObject == go);
        }

        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> counterparts = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, null, counterparts);
            root.name = original.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (Component copy in counterparts.Values.OfType<Component>())
            {
                foreach (FieldInfo field in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(copy) is Object value && counterparts.TryGetValue(value, out Object counterpart))
                    {
                        field.SetValue(copy, counterpart);
                    }
                }
            }
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> counterparts)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            counterparts[original] = copy;
            counterparts[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                counterparts[component] = component.CopyTo(copy);
            }
            foreach (GameObject child in original.children)
            {
                CopyTree(child, copy.transform, counterparts);
            }
            return copy;
        }

        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            go.children.ForEach(child => Prefab(child));
            return go;
        }

        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D collider2D = b.GetComponent<Collider2D>();
            Collider collider = b.GetComponent<Collider>();
            foreach (MonoBehaviour script in a.components.OfType<MonoBehaviour>().ToList())
            {
                if (collider2D != null)
                {
                    // Both OnTriggerEnter2D and OnCollisionEnter2D are sent for any 2D collider;
                    // Unity sends only one of them, chosen by the collider's isTrigger.
                    Call(script, "OnTriggerEnter2D", collider2D);
                    Call(script, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                }
                if (collider != null)
                {
                    Call(script, "OnTriggerEnter", collider);
                }
            }
        }

        public static void Unload()
        {
            objects.ToList().ForEach(Remove);
            pendingDestroys.Clear();
            held.Clear();
            sceneToLoad = null;
        }
    }
}
