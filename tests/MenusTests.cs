// Menus, cutscenes, credits and the imported maps' components.
using Tiled2Unity;
using UnityEngine;
using UnityEngine.UI;
using static Ayuda;

/// <summary>
/// Each test starts a new scene with the game's SceneManager or one component, then reads the
/// requested scene name through Escena.
/// </summary>
public class MenusTests
{
    /// <summary>
    /// Sets intro before any frame runs, because cambio chooses its target scene from that flag.
    /// </summary>
    static SceneManager Menu(bool intro = false)
    {
        Host.NewScene();
        SceneManager sc = new GameObject("Menu").AddComponent<SceneManager>();
        sc.intro = intro;
        return sc;
    }

    [Theory]
    [InlineData("Jugar", "Intro")]
    [InlineData("Controles", "Controles")]
    [InlineData("Menu", "Menu")]
    [InlineData("Creditos", "Creditos")]
    public void Los_botones_piden_su_escena(string boton, string escena)
    {
        SceneManager sc = Menu();
        Frames(1);
        // SendMessage calls the method named by boton on the object's components, just as a UI
        // button would.
        sc.SendMessage(boton);
        Assert.Equal(escena, Escena);
    }

    [Fact]
    public void Salir_acaba_el_juego()
    {
        Menu().SendMessage("Salir");
        // After Salir, the next Host.Frame returns false, meaning the game has ended.
        Assert.False(Host.Frame(Dt));
    }

    [Fact]
    public void Los_controles_cambian_y_el_boton_se_mece()
    {
        SceneManager sc = Menu();
        sc.Controles1 = new GameObject("Controles1");
        sc.Controles2 = new GameObject("Controles2");
        sc.Boton = new GameObject("Boton");
        sc.Velocidad = 0.1f;
        Frames(1);
        // The first frame shows Controles2 and hides Controles1.
        Assert.True(sc.Controles2.activeSelf);
        Assert.False(sc.Controles1.activeSelf);
        // CambioMenu swaps the two panels. The button then moves to x > 0 and comes back later,
        // rocking at a Velocidad of 0.1.
        sc.CambioMenu();
        Frames(40);
        Assert.True(sc.Controles1.activeSelf);
        Assert.False(sc.Controles2.activeSelf);
        float x = sc.Boton.transform.position.x;
        Assert.True(x > 0);
        Frames(120);
        Assert.True(sc.Boton.transform.position.x < x);
        sc.CambioMenu();
        Frames(1);
        Assert.True(sc.Controles2.activeSelf);
    }

    [Theory]
    [InlineData(true, "Level 1")]
    [InlineData(false, "Menu")]
    public void Cambio_sigue_a_intro(bool intro, string escena)
    {
        // No frame is run: cambio alone sends an intro to "Level 1" and anything else to "Menu".
        Menu(intro).cambio();
        Assert.Equal(escena, Escena);
    }

    static ActivaText Texto(GameObject siguiente)
    {
        // The menu is an intro, so a text with no follow-up ends in cambio's "Level 1".
        Menu(true);
        GameObject obj = new GameObject("Texto");
        obj.AddComponent<Text>();
        ActivaText t = obj.AddComponent<ActivaText>();
        t.tiempoDeDuracion = 1;
        t.textoAActivar = siguiente;
        return t;
    }

    [Fact]
    public void El_texto_aparece_desaparece_y_da_paso_al_siguiente()
    {
        GameObject siguiente = new GameObject("Siguiente");
        siguiente.SetActive(false);
        ActivaText t = Texto(siguiente);
        Segundos(0.5f);
        // The text fades in over tiempoDeDuracion: at 0.5 of 1 s, alpha is about 0.5.
        Assert.InRange(t.textoActual.color.a, 0.4f, 0.6f);
        Segundos(0.6f);
        Assert.True(t.textoActual.color.a > 0.85f);
        Segundos(1);
        // At 2.1 s the text has hidden itself and shown the next one.
        Assert.False(t.gameObject.activeSelf);
        Assert.True(siguiente.activeSelf);
        // An empty Escena means no scene was requested while a next text existed.
        Assert.Equal("", Escena);
    }

    [Fact]
    public void Sin_siguiente_texto_o_con_Espacio_llama_a_cambio()
    {
        Texto(null);
        Segundos(2.1f);
        // With no next text, the sequence ends by loading "Level 1" after about 2 s.
        Assert.Equal("Level 1", Escena);

        Texto(null);
        Frames(2);
        // Space skips straight to the same scene without waiting.
        Host.Frame(Dt, KeyCode.Space);
        Assert.Equal("Level 1", Escena);
    }

    [Theory]
    [InlineData(typeof(forExe), 47, "Menu")]
    [InlineData(typeof(forExe2), 70, "Level 1")]
    public void Las_salidas_esperan_su_tiempo(Type salida, float segundos, string escena)
    {
        GameObject obj = Menu(true).gameObject;
        // Adds the component of the type given by InlineData, so one test covers both exits.
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(salida).Invoke(obj, null);
        // Half a second before the delay nothing is loaded, and 0.1 s after it the scene is
        // requested: 47 s gives "Menu", 70 s gives "Level 1".
        Segundos(segundos - 0.5f);
        Assert.Equal("", Escena);
        Segundos(0.6f);
        Assert.Equal(escena, Escena);
    }

    [Fact]
    public void Los_creditos_suben_y_Espacio_vuelve_al_menu()
    {
        Host.NewScene();
        Creditos c = new GameObject("Creditos").AddComponent<Creditos>();
        c.velY = 2;
        Segundos(0.5f);
        // With a velY of 2, 0.5 s raises the credits to y 1, compared to two decimals.
        Assert.Equal(1, c.transform.position.y, 2);
        Host.Frame(Dt, KeyCode.Space);
        Assert.Equal("Menu", Escena);
    }

    [Fact]
    public void TileAnimator_muestra_la_malla_solo_en_su_tramo()
    {
        Host.NewScene();
        GameObject obj = new GameObject("Tile");
        MeshRenderer malla = obj.AddComponent<MeshRenderer>();
        TileAnimator t = obj.AddComponent<TileAnimator>();
        // Within each 1 s loop, the mesh shows only from 0.25 s for 0.25 s. So at 0.3 s it shows,
        // at 0.6 s it is hidden, and at 1.3 s it shows again because the loop repeats.
        t.TotalAnimationTime = 1;
        t.StartTime = 0.25f;
        t.Duration = 0.25f;
        Segundos(0.3f);
        Assert.True(malla.enabled);
        Segundos(0.3f);
        Assert.False(malla.enabled);
        Segundos(0.7f);
        Assert.True(malla.enabled);
    }

    [Theory]
    [InlineData(0.5f, 0.5f)]
    [InlineData(1f, 0.2f)]
    public void TiledInitialShaderProperties_pone_la_opacidad_inicial(float opacidad, float alfa)
    {
        Host.NewScene();
        GameObject obj = new GameObject("Capa");
        MeshRenderer malla = obj.AddComponent<MeshRenderer>();
        // The starting colour is red with alpha 0.2, so any rewrite by the component can be seen.
        malla.material.SetColor("_Color", new Color(1, 0, 0, 0.2f));
        obj.AddComponent<TiledInitialShaderProperties>().InitialOpacity = opacidad;
        Frames(1);
        Color c = malla.material.GetColor("_Color");
        // With opacity 1 the colour is left alone: alpha 0.2 and green 0. With 0.5, alpha becomes
        // 0.5 and green 1.
        Assert.Equal(alfa, c.a);
        Assert.Equal(opacidad == 1 ? 0 : 1, c.g);
    }

    [Fact]
    public void ImportBehaviour_avisa_cada_frame()
    {
        Host.NewScene();
        new GameObject("Mapa").AddComponent<ImportBehaviour>().Tiled2UnityXmlPath = "Mapas/nivel1.tiled2unity.xml";
        string log = Log(() => Frames(2));
        // Splitting on the quoted path and subtracting one counts how many times it appears: once
        // per frame, two in all. The message also names the object's scene.
        Assert.Equal(2, log.Split("'Mapas/nivel1.tiled2unity.xml'").Length - 1);
        Assert.Contains("scene Mapa", log);
    }
}
