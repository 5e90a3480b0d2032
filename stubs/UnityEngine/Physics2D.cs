// Stand-in for the Unity engine: 2D physics on boxes (line casts, ray casts, circle overlaps,
// bodies that fall and stop, trigger messages) and the layer names of ProjectSettings/TagManager.asset.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 Min => (Vector2)transform.position - size / 2;
        internal Vector2 Max => (Vector2)transform.position + size / 2;

        internal bool Overlaps(Collider2D o) =>
            Min.x < o.Max.x && o.Min.x < Max.x && Min.y < o.Max.y && o.Min.y < Max.y;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => !(hit.collider is null);
    }

    public static class LayerMask
    {
        static List<string> layers;

        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1)
                .TakeWhile(l => l.TrimStart().StartsWith("-"))
                .Select(l => l.Trim().Substring(1).Trim()).ToList();
            return layerName == "" ? -1 : layers.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;

        static List<Collider2D> Colliders() => Host.Active<Collider2D>().Where(c => c.enabled).ToList();

        /// <summary>
        /// The default mask -1 includes every layer, Ignore Raycast too, whereas Unity's default
        /// mask skips that layer.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
        {
            Collider2D nearest = null;
            float best = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                float t;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Cut(start, end, c, out t) && t < best)
                {
                    best = t;
                    nearest = c;
                }
            }
            return new RaycastHit2D { collider = nearest };
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1) =>
            Linecast(origin, origin + direction.normalized * distance, layerMask);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c =>
            {
                float dx = Math.Max(0, Math.Max(c.Min.x - point.x, point.x - c.Max.x));
                float dy = Math.Max(0, Math.Max(c.Min.y - point.y, point.y - c.Max.y));
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();

        // Where along a→b (0 to 1) the segment enters the box; 0 when a lies inside it.
        static bool Cut(Vector2 a, Vector2 b, Collider2D c, out float enter)
        {
            float leave = 1;
            enter = 0;
            return Slab(a.x, b.x - a.x, c.Min.x, c.Max.x, ref enter, ref leave)
                && Slab(a.y, b.y - a.y, c.Min.y, c.Max.y, ref enter, ref leave);
        }

        static bool Slab(float p, float d, float lo, float hi, ref float enter, ref float leave)
        {
            if (d == 0) return p >= lo && p <= hi;
            float u = (lo - p) / d, v = (hi - p) / d;
            enter = Math.Max(enter, Math.Min(u, v));
            leave = Math.Min(leave, Math.Max(u, v));
            return enter <= leave;
        }

        // Moves the bodies, x then y, then sends the trigger messages.
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Host.Active<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity.y += Gravity * dt;
                if (Move(body, new Vector3(body.velocity.x * dt, 0, 0), colliders)) body.velocity.x = 0;
                if (Move(body, new Vector3(0, body.velocity.y * dt, 0), colliders)) body.velocity.y = 0;
            }
            // Trigger messages are sent with no Rigidbody2D on either object, whereas Unity needs
            // one.
            Host.Triggers(colliders);
        }

        // True when a Dynamic body would overlap a solid collider of another object, and stays put.
        static bool Move(Rigidbody2D body, Vector3 step, List<Collider2D> colliders)
        {
            Transform t = body.transform;
            Collider2D own = body.GetComponent<Collider2D>();
            Vector3 before = t.position;
            t.position = before + step;
            if (body.bodyType == RigidbodyType2D.Kinematic || own is null) return false;
            if (!colliders.Any(c => !c.isTrigger && c.gameObject != body.gameObject && own.Overlaps(c))) return false;
            // The whole step is undone, which can leave a gap, whereas Unity brings the body up to
            // the contact.
            t.position = before;
            return true;
        }
    }
}
