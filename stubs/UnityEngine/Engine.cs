// Stand-in for the Unity player's loop, for the host (example/) and the tests: it holds the scene
// and runs frames. Not part of the engine's API.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frameCount;

        /// <summary>
        /// Empties the scene, for a new game.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            touching.Clear();
            frameCount = 0;
        }

        /// <summary>
        /// Takes a built object and its children out of the scene, as a prefab that Instantiate copies.
        /// </summary>
        public static void Prefab(GameObject prefab)
        {
            foreach (GameObject o in prefab.Tree()) scene.Remove(o);
        }

        /// <summary>
        /// One frame: Start for new behaviours, OnApplicationFocus(true) in the first frame, Update,
        /// one step of each coroutine, then OnTriggerEnter2D for the colliders that start to overlap.
        /// </summary>
        public static void Frame(bool tap)
        {
            Input.tapped = tap;
            // Coroutines started in this frame take their next step in the next one.
            var due = Behaviours().Select(b => (b, b.coroutines.ToArray())).ToList();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.Send("Start");
                }
            if (frameCount++ == 0)
                foreach (MonoBehaviour b in Behaviours())
                    if (b.gameObject.activeInHierarchy) b.Send("OnApplicationFocus", true);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) b.Send("Update");
            foreach ((MonoBehaviour b, IEnumerator[] routines) in due)
                if (scene.Contains(b.gameObject)) b.StepCoroutines(routines);
            Triggers();
            Input.tapped = false;
        }

        static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && scene.Contains(b.gameObject);

        static void Triggers()
        {
            List<Collider2D> colliders = scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    Vector3 d = colliders[i].transform.position - colliders[j].transform.position;
                    float reach = colliders[i].radius + colliders[j].radius;
                    if (d.x * d.x + d.y * d.y >= reach * reach) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            touching = now;
            // Sent to the scripts of both objects, disabled ones too.
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>()) m.Send("OnTriggerEnter2D", b);
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>()) m.Send("OnTriggerEnter2D", a);
            }
        }
    }
}
