/*
 * The engine's part of the start: builds a small Level 1 scene from the project's own components,
 * with their public fields set as the scene would set them, on the engine stand-in. Art is a blank
 * placeholder. Program.cs plays it from the keyboard and the tests reuse it.
 *
 *   x:  0 start   5 bonfire   10 jump-through platform (y 3)   16 checkpoint   18 potion
 *      20 collectible   23 ice source   30..40 goblin   45..48 pit over the Deadzone
 *      55 Umbriel   68 "cambio"
 */
using UnityEngine;
using UnityEngine.UI;

public class Nivel1
{
    /// <summary>
    /// Filled in by the constructor and kept as fields, so that Program.cs and the tests can reach
    /// the hero, the manager and the scene's objects after the level is built.
    /// </summary>
    public GameManager gm;
    public PlayerController heroe;
    public GameObject checkpoint, hoguera, hielo, pocion, coleccionable, plataforma;
    public Goblin goblin;
    public Umbriel umbriel;
    public CameraController camara;

    /// <summary>
    /// Reads the layer list from ProjectSettings/TagManager.asset next to the program and returns
    /// the name's index in it, or -1 for a name it lacks. Caja stores that index as the object's
    /// layer, and Linecast tests it as the bit 1 &lt;&lt; layer.
    /// </summary>
    public static int Capa(string nombre)
    {
        return LayerMask.NameToLayer(nombre);
    }

    // An object at (x, y) with a box collider of that size.
    public static GameObject Caja(string nombre, float x, float y, float ancho, float alto, bool trigger = false, string tag = "Untagged", int capa = 0)
    {
        // The box is centred on (x, y), because the collider spans position ± size/2. For example,
        // Suelo1 at x 17.5 with width 55 runs from x -10 to 45, and its top is at y 0.
        GameObject obj = new GameObject(nombre) { tag = tag, layer = capa };
        obj.transform.position = new Vector3(x, y, 0);
        Collider2D col = obj.AddComponent<Collider2D>();
        col.size = new Vector2(ancho, alto);
        col.isTrigger = trigger;
        return obj;
    }

    /// <summary>
    /// The position is local to the parent, so it moves with the parent. For example, a child at
    /// (0.55, 0) of the hero at (0, 1) sits at world (0.55, 1).
    /// </summary>
    public static GameObject Hijo(GameObject padre, string nombre, float x, float y)
    {
        GameObject obj = new GameObject(nombre);
        obj.transform.parent = padre.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    public static AudioSource Sonido(string nombre)
    {
        return new GameObject(nombre).AddComponent<AudioSource>();
    }

    /// <summary>
    /// The element starts disabled, and Program.cs prints a dialog's text only while its Text is
    /// enabled. Enabling a MonoBehaviour later, after Awake has run, calls its OnEnable.
    /// </summary>
    static T Oculto<T>(string nombre) where T : Behaviour, new()
    {
        T ui = new GameObject(nombre).AddComponent<T>();
        ui.enabled = false;
        return ui;
    }

    /// <summary>
    /// The icons are named with their index, so Iconos("Vida", 6) gives Vida0 to Vida5.
    /// </summary>
    static GameObject[] Iconos(string nombre, int cuantos)
    {
        GameObject[] iconos = new GameObject[cuantos];
        for (int i = 0; i < cuantos; i++)
            iconos[i] = new GameObject(nombre + i);
        return iconos;
    }

    // A template that the scripts clone: kept out of the scene.
    static GameObject Prefab(GameObject obj)
    {
        // Prefab also removes the template's children from the scene. Components added to the
        // template after this call are still copied by Instantiate, because Clone copies whatever
        // the template holds when it is called.
        Host.Prefab(obj);
        return obj;
    }

    public Nivel1()
    {
        // This must come first: every new GameObject adds itself to the global scene list, and
        // NewScene clears whatever an earlier level left there.
        Host.NewScene();

        // El GameManager y su HUD
        gm = new GameObject("GameManager").AddComponent<GameManager>();
        // Six life icons and three mana icons, the same counts as the hero's maxVidas 6 and
        // MaxMana 3 below.
        gm.Vidas = Iconos("Vida", 6);
        gm.FuegosMana = Iconos("Mana", 3);
        gm.dialogosTuto = new[] { "Muevete con las flechas y salta con Espacio", "Ataca con A" };
        gm.dialogosUmbri = new[] { "Hola, viajero", "Las sombras te esperan" };
        gm.dialogos = Oculto<Text>("Dialogos");
        gm.marcodialog = Oculto<Image>("MarcoDialogo");
        gm.pausaImg = Oculto<Image>("Pausa");
        gm.pausaText = Oculto<Text>("PausaTexto");
        gm.escapeText = Oculto<Text>("EscapeTexto");
        gm.coleccionablesCuenta = new GameObject("ColeccionablesCuenta").AddComponent<Text>();
        gm.coleccionablesMax = new GameObject("ColeccionablesMax").AddComponent<Text>();
        gm.MusicaFondo = Sonido("MusicaFondo");
        gm.MusicaFondo2 = Sonido("MusicaFondo2");
        gm.bublinMuerte = Sonido("BublinMuerte");
        gm.cephaMuerte = Sonido("CephaMuerte");
        gm.goblinMuerte = Sonido("GoblinMuerte");
        gm.shadowScream = Sonido("ShadowScream");
        gm.shadowsDaño = Sonido("ShadowsDaño");
        gm.checkpointSound = Sonido("Checkpoint");
        gm.musicBoss = Sonido("MusicBoss");
        gm.dañoboss = Sonido("DañoBoss");

        // El suelo, con un hoyo sobre la Deadzone, y la plataforma que se atraviesa saltando
        Caja("Suelo1", 17.5f, -0.5f, 55, 1, capa: Capa("Suelo"));
        Caja("Suelo2", 59, -0.5f, 22, 1, capa: Capa("Suelo"));
        // This box spans x 8 to 12 and y 2.75 to 3.25. It sits on the Suelo layer, but its tag is
        // what tells it apart from the ground.
        plataforma = Caja("Plataforma", 10, 3, 4, 0.5f, tag: "JumpThu", capa: Capa("Suelo"));
        Caja("Deadzone", 30, -6, 200, 2, true, "Deadzone");

        // El heroe
        GameObject h = Caja("Heroe", 0, 1, 1, 2, capa: Capa("Player"));
        // The default bodyType is Dynamic, the enum's first value, so gravity acts on the hero and
        // its box stops against the solid ground.
        h.AddComponent<Rigidbody2D>();
        heroe = h.AddComponent<PlayerController>();
        heroe.anim = h.AddComponent<Animator>();
        Hijo(h, "Sprite", 0, 0).AddComponent<SpriteRenderer>();
        // Pie sits at world y -0.3, just below the hero's lower edge and inside the ground's box.
        // Cabesa sits above the head, at y 2.6.
        heroe.Pie = Hijo(h, "Pie", 0, -1.3f).transform;
        heroe.Mano = Hijo(h, "Mano", 0.7f, 0.2f).transform;
        heroe.Cabesa = Hijo(h, "Cabesa", 0, 1.6f).transform;
        heroe.FrontCheck1 = Hijo(h, "FrontCheck1", 0.55f, 0).transform;
        heroe.FrontCheck2 = Hijo(h, "FrontCheck2", 0.55f, -0.9f).transform;
        heroe.atkA = Hijo(h, "atkA", 0.5f, 0);
        heroe.atkB = Hijo(h, "atkB", 1.5f, 0);
        // This respawn point stands where the hero starts, at (0, 1).
        heroe.checkPointINI = new GameObject("Inicio");
        heroe.checkPointINI.transform.position = new Vector3(0, 1, 0);
        heroe.VelX = 5;
        heroe.alturaSalto = 10;
        heroe.vidas = 6;
        heroe.maxVidas = 6;
        heroe.MaxMana = 3;
        heroe.TiempoGeneraMana = 2;
        heroe.tiempoInvulnerabilidad = 1;
        heroe.DañoEnemigo = 2;
        // The fireball template is a trigger, so it never blocks bodies. Because it is a prefab it
        // is neither updated nor hit until a clone is made.
        GameObject fuego = Prefab(Caja("BolaFuego", 0, 0, 0.5f, 0.5f, true));
        FireBall bolaFuego = fuego.AddComponent<FireBall>();
        bolaFuego.VelX = 10;
        bolaFuego.LifeT = 1;
        heroe.bolaFuego = fuego;
        // This local variable shadows the field hielo, which is why the ice source further down is
        // assigned through this.hielo.
        GameObject hielo = Prefab(Caja("BolaHielo", 0, 0, 0.5f, 0.5f, true));
        IceBall bolaHielo = hielo.AddComponent<IceBall>();
        bolaHielo.VelX = 10;
        bolaHielo.LifeT = 1;
        heroe.bolaHielo = hielo;
        heroe.IconFuego = new GameObject("IconFuego");
        heroe.IconHielo = new GameObject("IconHielo");
        heroe.AsimilaFuego = Oculto<Text>("AsimilaFuego");
        heroe.hoguera = "Pulsa D para asimilar el fuego";
        heroe.iceText = "Pulsa S para asimilar el hielo";
        heroe.hogueraApagada = new Sprite();
        heroe.fire = Sonido("Fuego");
        heroe.ice = Sonido("Hielo");
        heroe.colec = Sonido("Coleccionable");
        heroe.potionSound = Sonido("Pocion");

        camara = new GameObject("Camara").AddComponent<CameraController>();
        camara.gameObject.AddComponent<Camera>();
        camara.Player = h.transform;
        camara.offset = 2;

        // Lo que el heroe encuentra por el camino
        this.hoguera = Caja("Hoguera", 5, 1, 1, 2, true, "hoguera");
        this.hoguera.AddComponent<Animator>();
        this.hoguera.AddComponent<SpriteRenderer>();
        checkpoint = Caja("Checkpoint", 16, 1, 1, 2, true, "Checkpoint");
        checkpoint.AddComponent<Animator>();
        pocion = Caja("Pocion", 18, 0.5f, 0.5f, 0.5f, true, "vida");
        coleccionable = Caja("Gema", 20, 0.5f, 0.5f, 0.5f, true, "coleccionable");
        coleccionable.AddComponent<MovimientoGema>();
        // Every pickup and source is a trigger, so the hero passes through them and they report
        // only through trigger messages.
        this.hielo = Caja("FuenteHielo", 23, 1, 1, 2, true, "ice");

        // Un goblin que patrulla entre sus dos limites
        GameObject grupo = new GameObject("Goblins");
        // The goblin and its two limits are children of this group. The goblin is at world (35, 1)
        // and the limits are at x 30 and 40.
        grupo.transform.position = new Vector3(35, 0, 0);
        GameObject g = Hijo(grupo, "Goblin", 0, 1);
        g.layer = Capa("Enemigo");
        // The goblin has no Rigidbody2D, so the physics step never moves it; only scripts change
        // its position.
        g.AddComponent<Collider2D>().size = new Vector2(1, 2);
        g.AddComponent<Animator>();
        // Start and Update reach a GameObject's components in the order they were added, so
        // Enemigo and Quema run before Goblin within each pass.
        Enemigo enemigo = g.AddComponent<Enemigo>();
        enemigo.vida = 5;
        enemigo.daño = 1;
        enemigo.Daño1 = Hijo(g, "Daño1", 0.5f, 0).transform;
        enemigo.Daño2 = Hijo(g, "Daño2", 1.5f, 0).transform;
        // The drop template is tagged vida like the potion, so a dropped copy is picked up the
        // same way.
        enemigo.drop = Prefab(Caja("PocionDrop", 0, 0, 0.5f, 0.5f, true, "vida"));
        g.AddComponent<Quema>();
        goblin = g.AddComponent<Goblin>();
        goblin.VelX = 2;
        goblin.DistanciaDeVision = 6;
        goblin.Raycast = Hijo(g, "Vision", 0.6f, 0).transform;
        goblin.BackRaycast = Hijo(g, "VisionAtras", -0.6f, 0).transform;
        goblin.LimiteIzquierda = Hijo(grupo, "LimiteIzquierda", -5, 1);
        goblin.LimiteDerecha = Hijo(grupo, "LimiteDerecha", 5, 1);
        GameObject barra = Hijo(g, "Barra", 0, 1.5f);
        Hijo(barra, "Relleno", 0, 0);
        g.AddComponent<barraEnemigos>().barraGUI = barra;

        GameObject u = Caja("Umbriel", 55, 1, 1, 2, true);
        u.AddComponent<SpriteRenderer>();
        umbriel = u.AddComponent<Umbriel>();
        umbriel.anim = u.AddComponent<Animator>();
        // Disabled before the first frame, Umbriel gets Awake but not Start or Update. Enabling it
        // later calls OnEnable first, then Start on the next frame.
        umbriel.enabled = false;

        // The trigger at x 68 lies near the end of Suelo2, which ends at x 70.
        Caja("Cambio", 68, 1, 1, 2, true, "cambio");
    }
}
