// Stand-in for the Unity engine: the built-in components that the scripts use. Nothing is drawn or
// heard and no animation clip runs; they only hold the state that the scripts set and read.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // A blank placeholder for the art.
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class Material
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public bool HasProperty(string name) => colors.ContainsKey(name);
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors[name];
    }

    public class MeshRenderer : Behaviour
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }
}
