// Stand-in for the Unity engine: its player loop, for the host side (example/ and the tests). No
// script calls it. The scene is one global world of GameObjects, run frame by frame.
using System.Collections;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour mb, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        const double Slack = 1e-6;

        class Routine
        {
            public MonoBehaviour mb;
            public IEnumerator steps;
            public int frame;
            public double until;
        }

        // Empties the scene, time, input and the asked-for scene.
        public static void NewScene()
        {
            scene.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.before.Clear();
            SceneManagement.SceneManager.asked = "";
            Application.quit = false;
        }

        // Takes a template out of the scene: never updated, found or hit; Instantiate copies it in.
        public static void Prefab(GameObject template)
        {
            scene.Remove(template);
            foreach (Transform child in template.transform.children) Prefab(child.gameObject);
        }

        // One frame with those keys held; false once Application.Quit was called.
        public static bool Frame(float seconds, params KeyCode[] held)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;

            foreach (MonoBehaviour mb in Active<MonoBehaviour>().Where(m => !m.awoken))
            {
                mb.awoken = true;
                // Awake runs on the first frame after a component is added, unlike Unity, which
                // calls it when the component is created.
                mb.Call("Awake");
                if (mb.enabled) mb.Call("OnEnable");
            }
            foreach (MonoBehaviour mb in Active<MonoBehaviour>())
            {
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            }
            // One physics step of the frame's own deltaTime runs each frame, unlike Unity, which
            // steps physics on a fixed timestep that may run zero or several times per frame.
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Active<MonoBehaviour>())
            {
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call("Update");
            }
            foreach (var i in invokes.Where(i => i.due <= Time.now + Slack).OrderBy(i => i.due).ToList())
            {
                if (invokes.Remove(i) && !i.mb.destroyed) i.mb.Call(i.method);
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.mb.destroyed) routines.Remove(r);
                else if (Time.frameCount > r.frame && Time.now + Slack >= r.until && !Step(r)) routines.Remove(r);
            }
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject g)
                {
                    g.transform.parent = null;
                    Kill(g);
                }
                else
                {
                    o.destroyed = true;
                    ((Component)o).gameObject.components.Remove((Component)o);
                }
            }
            doomed.Clear();
            invokes.RemoveAll(i => i.mb.destroyed);
            return !Application.quit;
        }

        // The components of that type on active scene objects, disabled ones too.
        internal static List<T> Active<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        static void Kill(GameObject g)
        {
            // Destroyed objects and components get no OnDisable or OnDestroy message, unlike in
            // Unity.
            g.destroyed = true;
            scene.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            Transform t = copy.transform, o = original.transform;
            t.parent = parent;
            t.localPosition = parent == null ? o.position : o.localPosition;
            t.localScale = o.localScale;
            t.rotation = o.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in o.children) Clone(child.gameObject, t);
            return copy;
        }

        internal static void StartRoutine(MonoBehaviour mb, IEnumerator steps)
        {
            Routine r = new Routine { mb = mb, steps = steps };
            if (Step(r)) routines.Add(r);
        }

        internal static void StopRoutines(MonoBehaviour mb) => routines.RemoveAll(r => r.mb == mb);

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds game time.
        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.frame = Time.frameCount;
            r.until = Time.now + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        // Each pair of overlapping colliders of two objects, one at least a trigger: Enter on the
        // first frame, Stay on the later ones, Exit when they part.
        internal static void Triggers(List<Collider2D> colliders)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            pair.a.gameObject.Message(message, pair.b);
            pair.b.gameObject.Message(message, pair.a);
        }
    }
}
