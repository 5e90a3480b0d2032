// Test helpers: frames on the engine stand-in's host, the asked-for scene and the log.
using UnityEngine;

// The stand-in's scene is one global world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Ayuda
{
    public const float Dt = 1f / 60;

    public static void Frames(int n, params KeyCode[] teclas)
    {
        for (int i = 0; i < n; i++) Host.Frame(Dt, teclas);
    }

    public static void Segundos(float s) => Frames((int)MathF.Round(s / Dt));

    public static string Escena => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    // Level 1 with its tutorial left out, after its first frame.
    public static Nivel1 Nivel()
    {
        Nivel1 n = new Nivel1();
        n.gm.dialogosTuto = new string[0];
        Frames(1);
        return n;
    }

    public static void Pon(Component c, float x, float y) => c.transform.position = new Vector3(x, y, 0);

    public static string Log(Action accion)
    {
        TextWriter antes = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try { accion(); } finally { Console.SetError(antes); }
        return log.ToString();
    }
}
