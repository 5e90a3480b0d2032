// Enemies, bosses, burning, freezing and the potion generator, placed in the start's
// Level 1 scene (its GameManager and hero) as a scene would hold them.
using UnityEngine;
using static Ayuda;

/// <summary>
/// xUnit makes a new instance for each test, so the field below builds a fresh Level 1 every time,
/// and the objects a test adds share one global scene with the level's own hero, goblin and
/// GameManager.
/// </summary>
public class EnemigosTests
{
    /// <summary>
    /// Nivel has already run one frame with the tutorial lines emptied, so the level has had its
    /// first frame before a test adds its own objects.
    /// </summary>
    readonly Nivel1 n = Nivel();
    PlayerController h => n.heroe;

    // An object with a box collider, an Animator and an Enemigo.
    static Enemigo Enemigo(string nombre, float x, float y, int vida = 10)
    {
        // A 1-by-2 box on the Enemigo layer; the Animator goes on before any frame runs, and vida
        // is set to 10 unless a value is passed.
        GameObject obj = Nivel1.Caja(nombre, x, y, 1, 2, capa: Nivel1.Capa("Enemigo"));
        obj.AddComponent<Animator>();
        Enemigo e = obj.AddComponent<Enemigo>();
        e.vida = vida;
        return e;
    }

    static GameObject Plantilla(string nombre)
    {
        // A 0.5-unit box registered as a template; the tests tell its instantiated copies apart by
        // the "(Clone)" ending on their names.
        GameObject obj = Nivel1.Caja(nombre, 0, 0, 0.5f, 0.5f, true);
        Host.Prefab(obj);
        return obj;
    }

    static DisparoInteligente Arma(GameObject en, GameObject target)
    {
        // The shot template gets a SpriteRenderer, whose flipY the aiming test reads, and a
        // Proyectil with VelX and VelY of 6 and a 2-second lifetime, so a shot covers 3 units in
        // half a second.
        DisparoInteligente d = en.AddComponent<DisparoInteligente>();
        d.shot = Plantilla("Disparo");
        d.shot.AddComponent<SpriteRenderer>();
        Proyectil p = d.shot.AddComponent<Proyectil>();
        p.VelX = p.VelY = 6;
        p.lifeT = 2;
        d.target = target;
        return d;
    }

    /// <summary>
    /// Puts the weapon on a child named Mano, y units above the root, instead of on the enemy
    /// itself; Armeth's second hand uses y = 1.
    /// </summary>
    static DisparoInteligente Mano(GameObject en, GameObject target, float y = 0) => Arma(Nivel1.Hijo(en, "Mano", 0, y), target);

    [Fact]
    public void El_goblin_patrulla_entre_sus_limites()
    {
        // Patrol checkpoints: at 1 s the goblin is near x 37 facing right, at 4 s still near 37
        // but facing left, at 10 s near 35 facing right again; precision 0 compares rounded to
        // whole units.
        Transform g = n.goblin.transform;
        Segundos(1);
        Assert.Equal(37, g.position.x, 0);
        Assert.Equal(1, g.localScale.x);
        Segundos(3);
        Assert.Equal(37, g.position.x, 0);
        Assert.Equal(-1, g.localScale.x);
        Segundos(6);
        Assert.Equal(35, g.position.x, 0);
        Assert.Equal(1, g.localScale.x);
    }

    [Fact]
    public void El_goblin_corre_hacia_el_heroe_y_se_gira_si_lo_tiene_detras()
    {
        Transform g = n.goblin.transform;
        // Placing the hero at x 39 sets the goblin running: after one frame to notice, it covers 1
        // unit in 0.25 s, 4 units per second, with its Ataque flag on.
        Pon(h, 39, 1);
        Frames(1);
        float x = g.position.x;
        Segundos(0.25f);
        Assert.Equal(x + 1, g.position.x, 1);
        Assert.True(n.goblin.GetComponent<Animator>().GetBool("Ataque"));

        // The hero first goes far off to x 20 for a frame, then lands 2 units behind the goblin;
        // the next frame the goblin's scale.x is -1, facing the hero.
        Pon(h, 20, 1);
        Frames(1);
        Pon(h, g.position.x - 2, 1);
        Frames(1);
        Assert.Equal(-1, g.localScale.x);
    }

    [Fact]
    public void El_goblin_muere_suelta_su_botin_y_suena()
    {
        // Lives at 0 raise the Muerte flag on the next frame; the test then sends Destroy and
        // suena itself, by name.
        n.goblin.GetComponent<Enemigo>().vida = 0;
        Frames(1);
        Assert.True(n.goblin.GetComponent<Animator>().GetBool("Muerte"));
        GameObject grupo = n.goblin.transform.parent.gameObject;
        Vector3 donde = n.goblin.transform.position;
        n.goblin.SendMessage("Destroy");
        n.goblin.SendMessage("suena");
        Frames(1);
        // The goblin's parent group is gone a frame after Destroy; == null uses the engine's
        // overloaded comparison for destroyed objects.
        Assert.True(grupo == null);
        // The potion loot is found by its tag and clone name and must appear at the goblin's last
        // x.
        GameObject botin = GameObject.FindGameObjectsWithTag("vida").Single(v => v.name == "PocionDrop(Clone)");
        Assert.Equal(donde.x, botin.transform.position.x);
        Assert.True(n.gm.goblinMuerte.isPlaying);
    }

    static Bublin Bublin(float x, bool izquierda = false)
    {
        // A 1-by-1 Bublin with 3 lives; Pie sits 0.7 below its centre and Frente 0.7 ahead, the
        // point the turning test puts walls and enemies over, and tiempoSalto is 1 second.
        Enemigo e = Enemigo("Bublin", x, 0.5f, 3);
        e.GetComponent<Collider2D>().size = new Vector2(1, 1);
        e.gameObject.AddComponent<Rigidbody2D>();
        Bublin b = e.gameObject.AddComponent<Bublin>();
        b.pie = Nivel1.Hijo(e.gameObject, "Pie", 0, -0.7f).transform;
        b.frente = Nivel1.Hijo(e.gameObject, "Frente", 0.7f, 0).transform;
        b.fuerzaSalto = 4;
        b.tiempoSalto = 1;
        b.Izquierda = izquierda;
        return b;
    }

    [Fact]
    public void El_bublin_salta_al_tocar_suelo_y_otra_vez_mas_tarde()
    {
        // On its first frame it jumps with velocity (4, 4); by 0.95 s it has landed with vertical
        // speed 0, and by 1.05 s, past tiempoSalto, its vertical speed is above 3 again.
        Rigidbody2D rig = Bublin(60).GetComponent<Rigidbody2D>();
        Frames(1);
        Assert.Equal(4, rig.velocity.x);
        Assert.Equal(4, rig.velocity.y);
        Segundos(0.95f);
        Assert.Equal(0, rig.velocity.y);
        Segundos(0.1f);
        Assert.True(rig.velocity.y > 3);
    }

    [Fact]
    public void El_bublin_se_gira_ante_un_muro_o_un_enemigo()
    {
        // Izquierda alone makes this one face left from the start.
        Bublin izquierda = Bublin(52, true);
        Bublin muro = Bublin(56);
        // The 0.2-wide wall centred at 56.75 spans 56.65 to 56.85, covering this Bublin's Frente
        // point at 56.7.
        Nivel1.Caja("Muro", 56.75f, 1, 0.2f, 2, capa: Nivel1.Capa("Suelo"));
        Bublin enemigo = Bublin(60);
        // This 1-wide enemy spans 60.7 to 61.7, its edge on the Frente point of the Bublin at 60.
        Enemigo("Otro", 61.2f, 0.5f);
        Bublin alto = Bublin(64);
        // Raised to y 5.5, this Bublin's Frente is at (64.7, 5.5), above the enemy below that
        // spans y 1 to 3, so it keeps facing right.
        Pon(alto, 64, 5.5f);
        Enemigo("Debajo", 64.75f, 2);
        Frames(1);
        Assert.Equal(-1, izquierda.transform.localScale.x);
        Assert.Equal(-1, muro.transform.localScale.x);
        Assert.Equal(-1, enemigo.transform.localScale.x);
        Assert.Equal(1, alto.transform.localScale.x);
        // A Bublin that turned still shows its death flag once its lives reach 0.
        enemigo.GetComponent<Enemigo>().vida = 0;
        Frames(1);
        Assert.True(enemigo.GetComponent<Animator>().GetBool("Muerte"));
    }

    [Fact]
    public void El_cephablin_ataca_de_cerca_y_lanza_bolas()
    {
        // A Cephablin at x 6 with a weapon aimed at the hero and a ball template; compruebaDist
        // and instancia are sent by name.
        Enemigo e = Enemigo("Cephablin", 6, 1);
        Arma(e.gameObject, h.gameObject);
        Cephablin c = e.gameObject.AddComponent<Cephablin>();
        c.ball = Plantilla("Bola");
        Frames(1);
        Animator anim = e.GetComponent<Animator>();
        // With the hero where the level put it, compruebaDist turns the Atack flag on; with the
        // hero at x -2 it turns it off.
        c.SendMessage("compruebaDist");
        Assert.True(anim.GetBool("Atack"));
        Pon(h, -2, 1);
        Frames(1);
        c.SendMessage("compruebaDist");
        Assert.False(anim.GetBool("Atack"));
        // A plain instancia copies the Bola template at the Cephablin's own x.
        c.SendMessage("instancia");
        Assert.Equal(6, GameObject.FindObjectsOfType<Collider2D>().Single(b => b.name == "Bola(Clone)").transform.position.x);

        // With rojo set, instancia fires the weapon instead: the only Proyectil comes from Arma's
        // shot template, since the Bola template has none.
        c.rojo = true;
        c.SendMessage("instancia");
        Assert.Single(Object.FindObjectsOfType<Proyectil>());
        e.vida = 0;
        Frames(1);
        Assert.True(anim.GetBool("Muerte"));
    }

    [Theory]
    [InlineData(-5, 180, true)]
    [InlineData(5, 45, false)]
    public void El_disparo_inteligente_apunta_al_objetivo(float dx, float grados, bool flipY)
    {
        // Worked cases: from (80, 1), a target at (75, 1) lies at 180 degrees and flips the
        // sprite's Y, one at (85, 6) at 45 degrees and does not. At 6 units per second the shot is
        // 3 units out after 0.5 s, e.g. at (77, 1) for the first; after 2.05 s in all, past its
        // 2-second lifetime, it is destroyed.
        GameObject tirador = new GameObject("Tirador");
        tirador.transform.position = new Vector3(80, 1, 0);
        GameObject blanco = new GameObject("Blanco");
        blanco.transform.position = new Vector3(80 + dx, dx < 0 ? 1 : 1 + dx, 0);
        DisparoInteligente d = Arma(tirador, blanco);
        Frames(1);
        d.Dispara();
        Proyectil p = Object.FindObjectOfType<Proyectil>();
        Assert.Equal(flipY, p.GetComponent<SpriteRenderer>().flipY);
        Segundos(0.5f);
        float rad = grados * MathF.PI / 180;
        Assert.Equal(80 + 3 * MathF.Cos(rad), p.transform.position.x, 1);
        Assert.Equal(1 + 3 * MathF.Sin(rad), p.transform.position.y, 1);
        Segundos(1.55f);
        Assert.True(p == null);
    }

    [Theory]
    [InlineData(-1, 1)]
    [InlineData(100, 0)]
    public void Enemigo_muere_soltando_o_no_su_botin(int probDrop, int botines)
    {
        // A probDrop of -1 gives one copy of the loot and 100 gives none; Muere destroys the enemy
        // by the next frame either way.
        Enemigo e = Enemigo("Enemigo", 80, 1);
        e.drop = Plantilla("Botin");
        e.probDrop = probDrop;
        Frames(1);
        e.SendMessage("Muere");
        Frames(1);
        Assert.True(e == null);
        Assert.Equal(botines, GameObject.FindObjectsOfType<Collider2D>().Count(b => b.name == "Botin(Clone)"));
    }

    [Fact]
    public void La_sombra_que_muere_avisa_al_jefe()
    {
        // With the Shadow tag and animBoss set, Muere raises the boss Animator's Dead flag at
        // once, without waiting for a frame.
        Enemigo e = Enemigo("Sombra", 80, 1);
        e.gameObject.tag = "Shadow";
        e.animBoss = new GameObject("Jefe").AddComponent<Animator>();
        Frames(1);
        e.Muere();
        Assert.True(e.animBoss.GetBool("Dead"));
    }

    [Fact]
    public void Enemigo_hiere_al_heroe_en_su_linea_de_daño()
    {
        // Damage points at world x 1.5 and 0, height 1, form the line Daño checks; the hero loses
        // daño 2 of its 6 lives, leaving 4.
        Enemigo e = Enemigo("Enemigo", 2, 1);
        e.daño = 2;
        e.Daño1 = Nivel1.Hijo(e.gameObject, "Daño1", -0.5f, 0).transform;
        e.Daño2 = Nivel1.Hijo(e.gameObject, "Daño2", -2, 0).transform;
        Frames(1);
        e.Daño();
        Assert.Equal(4, h.vidas);
    }

    [Fact]
    public void Enemigo_sin_puntos_de_daño_avisa_y_no_hiere()
    {
        // Without Daño1 and Daño2 the first frame logs a message naming the object, and Daño then
        // leaves the hero's 6 lives alone.
        Enemigo e = Enemigo("Enemigo", 1.2f, 1);
        Assert.Contains("Enemigo", Log(() => Frames(1)));
        e.Daño();
        Assert.Equal(6, h.vidas);
    }

    [Fact]
    public void Enemigo_suena_segun_su_especie()
    {
        // The Cephablin component decides the sound: the Bublin plays bublinMuerte and leaves
        // cephaMuerte silent.
        Enemigo bublin = Bublin(60).GetComponent<Enemigo>();
        Enemigo cepha = Enemigo("Cephablin", 80, 1);
        cepha.gameObject.AddComponent<Cephablin>();
        Frames(1);
        bublin.suena();
        Assert.True(n.gm.bublinMuerte.isPlaying);
        Assert.False(n.gm.cephaMuerte.isPlaying);
        cepha.suena();
        Assert.True(n.gm.cephaMuerte.isPlaying);
    }

    static Shadows Sombra(PlayerController heroe)
    {
        // Each point gets its own parent at height 3: the first set at x 76, 78 and 80 around the
        // shadow's start, the second at 90 and 92, with separacion at 85 between them.
        Enemigo e = Enemigo("Sombra", 80, 1);
        e.gameObject.AddComponent<SpriteRenderer>();
        Shadows s = e.gameObject.AddComponent<Shadows>();
        Transform Punto(float x) => Nivel1.Hijo(new GameObject("Puntos"), "Punto", x, 3).transform;
        s.SP_Set1 = new[] { Punto(76), Punto(78), Punto(80) };
        s.SP_Set2 = new[] { Punto(90), Punto(92) };
        s.separacion = Punto(85);
        Mano(e.gameObject, heroe.gameObject);
        return s;
    }

    [Fact]
    public void La_sombra_salta_entre_sus_puntos_mirando_al_heroe_y_dispara()
    {
        Shadows s = Sombra(h);
        Frames(1);
        // With the hero at its start the shadow moves to 76 or 78 rather than staying at 80,
        // unflipped; with the hero at 95 it moves to 90 or 92 with flipX set.
        s.SendMessage("Mueve");
        Assert.Contains(s.transform.position.x, new[] { 76f, 78f });
        Assert.False(s.GetComponent<SpriteRenderer>().flipX);
        Pon(h, 95, 1);
        Frames(1);
        s.SendMessage("Mueve");
        Assert.Contains(s.transform.position.x, new[] { 90f, 92f });
        Assert.True(s.GetComponent<SpriteRenderer>().flipX);
        // Dispara fires through the Mano weapon, one projectile; at 0 lives the shadow is
        // destroyed a frame later.
        s.Dispara();
        Assert.Single(Object.FindObjectsOfType<Proyectil>());
        s.GetComponent<Enemigo>().vida = 0;
        Frames(1);
        Assert.True(s == null);
    }

    static GameObject Jefe(PlayerController heroe, float x)
    {
        // A 10-life boss whose damage line runs 0.5 to 1.5 ahead, with its dialog off so the fight
        // starts at once; attack points 3 and 4 sit 30 units up, out of reach, locations lie 3
        // units either side, and distAtk is 3.
        Enemigo e = Enemigo("Armeth", x, 1, 10);
        GameObject obj = e.gameObject;
        e.daño = 1;
        e.Daño1 = Nivel1.Hijo(obj, "Daño1", 0.5f, 0).transform;
        e.Daño2 = Nivel1.Hijo(obj, "Daño2", 1.5f, 0).transform;
        obj.AddComponent<DialogosArmeth>().enabled = false;
        Mano(obj, heroe.gameObject);
        Armeth a = obj.AddComponent<Armeth>();
        a.player = heroe.transform;
        a.daño = 1;
        a.mano2 = Mano(obj, heroe.gameObject, 1).gameObject;
        a.atkPoint1 = Nivel1.Hijo(obj, "Atk1", 0.6f, 0).transform;
        a.atkPoint2 = Nivel1.Hijo(obj, "Atk2", 1.6f, 0).transform;
        a.atkPoint3 = a.atkPoint4 = Nivel1.Hijo(obj, "Lejos", 0, 30).transform;
        a.locations = new[] { Nivel1.Hijo(new GameObject("Sitios"), "A", x - 3, 1).transform, Nivel1.Hijo(new GameObject("Sitios"), "B", x + 3, 1).transform };
        a.distAtk = 3;
        a.velX = 2;
        a.velFinal = 2;
        a.velDisp = 1;
        return obj;
    }

    [Fact]
    public void Armeth_se_acerca_y_golpea_de_cerca()
    {
        // Starting at 2.8 it faces left and steps left on the first frame; within 1.5 s it takes
        // one life with no projectile out, and meleeAtk sent directly does the same.
        Armeth a = Jefe(h, 2.8f).GetComponent<Armeth>();
        Frames(1);
        Assert.Equal(-1, a.transform.localScale.x);
        Assert.True(a.transform.position.x < 2.8f);
        Segundos(1.5f);
        Assert.Equal(5, h.vidas);
        Assert.Empty(Object.FindObjectsOfType<Proyectil>());
        Segundos(2);
        h.vidas = 6;
        a.SendMessage("meleeAtk");
        Assert.Equal(5, h.vidas);
    }

    [Fact]
    public void Armeth_dispara_de_lejos_y_decide_otra_vez_al_segundo()
    {
        // At x 10 the boss shoots: one projectile after two frames, a second one a second later,
        // and neither has hit the hero yet.
        Jefe(h, 10);
        Frames(2);
        Assert.Single(Object.FindObjectsOfType<Proyectil>());
        Segundos(1);
        Assert.Equal(2, Object.FindObjectsOfType<Proyectil>().Length);
        Assert.Equal(6, h.vidas);
    }

    [Fact]
    public void Armeth_en_su_fase_final_dispara_con_ambas_manos_y_se_mueve()
    {
        Armeth a = Jefe(h, 10).GetComponent<Armeth>();
        // In the final phase both hands fire within 0.6 s and the boss leaves x 10; at 0 lives the
        // Armeth component is gone two frames later and a DialogosArmeth is talking.
        a.faseFinal = true;
        Frames(1);
        Segundos(0.6f);
        Assert.Equal(2, Object.FindObjectsOfType<Proyectil>().Length);
        Assert.NotEqual(10, a.transform.position.x);
        a.GetComponent<Enemigo>().vida = 0;
        Frames(2);
        Assert.True(a == null);
        Assert.True(Object.FindObjectOfType<DialogosArmeth>().Habla);
    }

    // The boss before its battle: Armeth waits while its dialog runs.
    static DialogosArmeth Dialogo(GameObject jefe, params string[] acciones)
    {
        // The fight stays off while talking; each action string gets a set of the lines uno and
        // dos. The walk to MoveToPlace's target, 4 units left of the boss at y 1, takes 1 s, and
        // the fade tiempoFundido 1 s; the dialog is enabled last, once its fields are set.
        jefe.GetComponent<Armeth>().enabled = false;
        DialogosArmeth d = jefe.GetComponent<DialogosArmeth>();
        d.SetDialogos = acciones.Select(a => new DialogosArmeth.Dialogos { dial = new[] { "uno", "dos" }, sigAccion = a }).ToArray();
        d.velDialogos = 1;
        d.Panel = new GameObject("Panel");
        d.Panel.AddComponent<UnityEngine.UI.Image>();
        Nivel1.Hijo(d.Panel, "Texto", 0, 0).AddComponent<UnityEngine.UI.Text>();
        d.PapiSoul = new GameObject("PapiSoul");
        d.PapiSoul.AddComponent<SpriteRenderer>();
        d.Canvas = new GameObject("Canvas");
        d.pantallaFundido = new GameObject("Fundido").AddComponent<SpriteRenderer>();
        d.pantallaFundido.gameObject.SetActive(false);
        d.tiempoFundido = 1;
        d.MoveToPlace = new[] { new DialogosArmeth.MoveTo { Target = new GameObject("Destino").transform, Time = 1 } };
        d.MoveToPlace[0].Target.position = new Vector3(jefe.transform.position.x - 4, 1, 0);
        d.enabled = true;
        return d;
    }

    [Fact]
    public void El_dialogo_del_jefe_pasa_sus_lineas_y_devuelve_al_heroe()
    {
        // After two frames the first line shows with panel and text on; at velDialogos 1 the
        // second follows within 1 s, and the press that ends the only set runs EnablePlayer,
        // giving the hero back.
        DialogosArmeth d = Dialogo(Jefe(h, 20), "EnablePlayer");
        h.enabled = false;
        d.Habla = true;
        Frames(2);
        UnityEngine.UI.Text texto = d.Panel.GetComponentInChildren<UnityEngine.UI.Text>();
        Assert.Equal("uno", texto.text);
        Assert.True(texto.enabled && d.Panel.GetComponent<UnityEngine.UI.Image>().enabled);
        Segundos(1);
        Assert.Equal("dos", texto.text);
        // Input reports a key down only on the frame it becomes held, so each press is one frame
        // with Space followed by frames without it.
        Host.Frame(Dt, KeyCode.Space);
        Frames(2);
        Assert.False(d.Habla);
        Assert.False(texto.enabled);
        Assert.True(h.enabled);
    }

    [Fact]
    public void El_jefe_camina_hasta_su_sitio_y_sigue_hablando()
    {
        // Two presses take the Mueve set through its lines; the talk then pauses while the boss
        // walks from 20 toward 16 in its 1 second, and resumes with the second set, indiceSet 1.
        DialogosArmeth d = Dialogo(Jefe(h, 20), "Mueve", "");
        d.Habla = true;
        Frames(1);
        Host.Frame(Dt, KeyCode.Space);
        Frames(1);
        Host.Frame(Dt, KeyCode.Space);
        Frames(1);
        Assert.False(d.Habla);
        Segundos(1.1f);
        Assert.InRange(d.transform.position.x, 16, 18);
        Assert.True(d.Habla);
        Assert.Equal(1, d.indiceSet);
    }

    [Fact]
    public void Batalla_empieza_la_lucha_y_Armeth_vencida_pasa_a_Batalla2()
    {
        // Batalla enables both Armeth and the hero; at 0 lives Armeth ends up disabled and the
        // talk resumes. Batalla2 then hides PapiSoul, sets 40 lives, makes the collider a trigger,
        // raises the boss music's pitch to 1.5 and restarts Armeth in its final phase, which fires
        // three new projectiles within 1.9 s.
        DialogosArmeth d = Dialogo(Jefe(h, 20), "Batalla", "Batalla2");
        Armeth a = d.GetComponent<Armeth>();
        h.enabled = false;
        d.Habla = true;
        Frames(1);
        for (int i = 0; i < 2; i++)
        {
            Host.Frame(Dt, KeyCode.Space);
            Frames(1);
        }
        Assert.True(a.enabled);
        Assert.True(h.enabled);
        a.GetComponent<Enemigo>().vida = 0;
        Frames(1);
        Assert.False(a.enabled);
        Assert.True(d.Habla);
        for (int i = 0; i < 2; i++)
        {
            Host.Frame(Dt, KeyCode.Space);
            Frames(1);
        }
        Assert.False(d.PapiSoul.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(40, d.GetComponent<Enemigo>().vida);
        Assert.True(d.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(1.5f, n.gm.musicBoss.pitch);
        Assert.True(a.faseFinal && a.enabled);
        Proyectil[] antes = Object.FindObjectsOfType<Proyectil>();
        Segundos(1.9f);
        Assert.Equal(3, Object.FindObjectsOfType<Proyectil>().Except(antes).Count());
    }

    [Fact]
    public void El_fundido_va_a_negro_y_pide_el_Outro()
    {
        // With velDialogos 0 and no key pressed, four frames reach the Fundido action: the Canvas
        // is hidden and the fade screen shown. Halfway through tiempoFundido its alpha is between
        // 0.3 and 0.7, and after 1.1 s the Outro scene has been asked for.
        DialogosArmeth d = Dialogo(Jefe(h, 20), "Fundido");
        d.velDialogos = 0;
        d.Habla = true;
        Frames(4);
        Assert.False(d.Canvas.activeSelf);
        Assert.True(d.pantallaFundido.gameObject.activeSelf);
        Segundos(0.5f);
        Assert.InRange(d.pantallaFundido.color.a, 0.3f, 0.7f);
        Assert.Equal("", Escena);
        Segundos(0.6f);
        Assert.Equal("Outro", Escena);
    }

    static T Blanco<T>(string tag = "Untagged") where T : Component, new()
    {
        GameObject obj = Nivel1.Caja("Blanco", 80, 1, 1, 2, tag: tag);
        T t = obj.AddComponent<T>();
        obj.AddComponent<Quema>().anim = obj.AddComponent<Animator>();
        return t;
    }

    static GameObject Lanza<T>(float x, float y = 1) where T : Component, new()
    {
        GameObject bola = Nivel1.Caja("Bola", x, y, 0.5f, 0.5f, true);
        bola.AddComponent<T>();
        Frames(2);
        return bola;
    }

    [Fact]
    public void El_fuego_quema_tentaculos_enemigos_y_lo_demas()
    {
        // On a Tentaculo the fireball is used up and the Quema animation's Muerto flag set, but
        // the tentacle stays until Destruye is sent.
        Animator tentaculo = Blanco<Animator>("Tentaculo");
        Assert.True(Lanza<FireBall>(80) == null);
        Assert.True(tentaculo.GetComponent<Quema>().anim.GetBool("Muerto"));
        Assert.True(tentaculo != null);
        tentaculo.SendMessage("Destruye");
        Frames(1);
        Assert.True(tentaculo == null);

        // Each fireball takes 4 lives: 5 becomes 1, and two more hits make -3. The enemy is then
        // removed before the next target goes on the same spot.
        Enemigo enemigo = Blanco<Enemigo>();
        enemigo.vida = 5;
        Lanza<FireBall>(80);
        Assert.Equal(1, enemigo.vida);
        Lanza<FireBall>(80.1f);
        Lanza<FireBall>(80.2f);
        Assert.Equal(-3, enemigo.vida);
        Object.Destroy(enemigo.gameObject);

        // A target with neither the tag nor an Enemigo is destroyed outright.
        SpriteRenderer tronco = Blanco<SpriteRenderer>();
        Lanza<FireBall>(80);
        Assert.True(tronco == null);
    }

    [Fact]
    public void El_fuego_hace_gritar_a_las_sombras_y_a_Armeth()
    {
        // A burning shadow plays shadowsDaño and drops from 10 lives to 6; the boss at 90, with
        // Armeth off so it stays put, plays dañoboss.
        Shadows s = Sombra(h);
        s.gameObject.AddComponent<Quema>();
        Lanza<FireBall>(80);
        Assert.True(n.gm.shadowsDaño.isPlaying);
        Assert.Equal(6, s.GetComponent<Enemigo>().vida);

        GameObject jefe = Jefe(h, 90);
        jefe.AddComponent<Quema>();
        jefe.GetComponent<Armeth>().enabled = false;
        Lanza<FireBall>(90);
        Assert.True(n.gm.dañoboss.isPlaying);
    }

    [Fact]
    public void El_hielo_congela_la_roca_que_cae_aplasta_y_se_descongela()
    {
        // The rock at y 4 stays put over two frames; the ice ball is used up and the rock turns
        // dynamic, tinted (158, 182, 255) out of 255. Within 1 s it falls below y 2 and the
        // 100-life enemy under it reaches 0 or less; at 2 s, tiempoDescongela, it is kinematic,
        // stopped and white again.
        GameObject roca = Nivel1.Caja("Roca", 60, 4, 1, 1);
        roca.AddComponent<Rigidbody2D>();
        SpriteRenderer sprite = roca.AddComponent<SpriteRenderer>();
        roca.AddComponent<Roca>();
        roca.AddComponent<Congela>().tiempoDescongela = 2;
        Enemigo debajo = Nivel1.Caja("Debajo", 60, 0.5f, 1, 1, true).AddComponent<Enemigo>();
        debajo.vida = 100;
        Frames(2);
        Assert.Equal(4, roca.transform.position.y);
        GameObject hielo = Lanza<IceBall>(60, 4);
        Assert.True(hielo == null);
        Frames(1);
        Assert.Equal(RigidbodyType2D.Dynamic, roca.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(new Color(158f / 255f, 182f / 255f, 1, 1), sprite.color);
        Segundos(1);
        Assert.True(roca.transform.position.y < 2);
        Assert.True(debajo.vida <= 0);
        Segundos(1);
        Assert.Equal(RigidbodyType2D.Kinematic, roca.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(0, roca.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void El_generador_crea_pociones_al_empezar_y_cada_poco()
    {
        // The first potion appears at the generator's x on the first frame; with gaps of 1 to 2 s,
        // 4.1 s adds 2 to 4 more, 3 to 5 in all.
        GeneraRandomBoss g = new GameObject("Generador").AddComponent<GeneraRandomBoss>();
        g.transform.position = new Vector3(80, 3, 0);
        g.Vida = Plantilla("Pocion");
        g.MinValor = 1;
        g.MaxValor = 2;
        Frames(1);
        Assert.Equal(80, Object.FindObjectsOfType<Collider2D>().Single(c => c.name == "Pocion(Clone)").transform.position.x);
        Segundos(4.1f);
        Assert.InRange(Object.FindObjectsOfType<Collider2D>().Count(c => c.name == "Pocion(Clone)"), 3, 5);
    }

    [Fact]
    public void El_generador_mal_configurado_avisa_y_no_crea_nada()
    {
        // MinValor equal to MaxValor logs a message naming MaxValor and makes no potion.
        GeneraRandomBoss g = new GameObject("Generador").AddComponent<GeneraRandomBoss>();
        g.Vida = Plantilla("Pocion");
        g.MinValor = g.MaxValor = 2;
        Assert.Contains("MaxValor", Log(() => Frames(1)));
        Assert.DoesNotContain(Object.FindObjectsOfType<Collider2D>(), c => c.name == "Pocion(Clone)");
    }
}
