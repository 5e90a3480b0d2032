// The hero (PlayerController) on the start's Level 1 scene.
using UnityEngine;
using static Ayuda;

/// <summary>
/// Each test drives the hero of a freshly built level by feeding key presses to Host frames, then
/// reads his Rigidbody2D, Animator flags and the level's objects to check the result.
/// </summary>
public class HeroeTests
{
    /// <summary>
    /// The level is built while the test object is constructed, so every test body starts from the
    /// hero's starting state.
    /// </summary>
    readonly Nivel1 n = Nivel();
    /// <summary>
    /// Expression-bodied, so each use reads n.heroe again instead of holding a reference.
    /// </summary>
    PlayerController h => n.heroe;
    Rigidbody2D rig => h.GetComponent<Rigidbody2D>();

    /// <summary>
    /// Drops a tagged box at the hero's current x and runs one frame, so whatever the box sets off
    /// has happened before the caller asserts.
    /// </summary>
    GameObject Toca(string nombre, string tag)
    {
        GameObject obj = Nivel1.Caja(nombre, h.transform.position.x, 1, 1, 1, true, tag);
        Frames(1);
        return obj;
    }

    [Theory]
    [InlineData(KeyCode.RightArrow, 5, 1)]
    [InlineData(KeyCode.LeftArrow, -5, -1)]
    public void Camina_hacia_la_flecha(KeyCode flecha, float vx, float escala)
    {
        // Right arrow gives a velocity of 5 and a scale of 1, and left gives -5 and -1. The sprite
        // is flipped through the scale sign.
        Host.Frame(Dt, flecha);
        Assert.Equal(vx, rig.velocity.x);
        Assert.Equal(escala, h.transform.localScale.x);
        Assert.True(h.anim.GetBool("Corre"));
        // Holding LeftShift with the arrow doubles the speed, for example from 5 to 10.
        Host.Frame(Dt, flecha, KeyCode.LeftShift);
        Assert.Equal(2 * vx, rig.velocity.x);
        // A frame with no key held stops the hero at once: velocity 0, not a gradual slow-down.
        Frames(1);
        Assert.Equal(0, rig.velocity.x);
        Assert.False(h.anim.GetBool("Corre"));
    }

    [Fact]
    public void Un_muro_delante_lo_para_salvo_si_se_congela()
    {
        // The wall sits at x 1.3, close enough that walking right is blocked on the first frame.
        GameObject muro = Nivel1.Caja("Muro", 1.3f, 1, 1, 2);
        Host.Frame(Dt, KeyCode.RightArrow);
        Assert.Equal(0, rig.velocity.x);
        // Once the same wall carries Congela it no longer blocks, and the normal speed of 5 comes
        // back.
        muro.AddComponent<Congela>();
        Host.Frame(Dt, KeyCode.RightArrow);
        Assert.Equal(5, rig.velocity.x);
    }

    [Fact]
    public void Salta_una_vez_mas_en_el_aire_y_aterriza()
    {
        // The first jump sets vy to exactly 10.
        Host.Frame(Dt, KeyCode.Space);
        Assert.Equal(10, rig.velocity.y);
        Frames(10);
        Assert.True(h.anim.GetBool("Salta"));
        // After 10 frames the hero is airborne, and one more press resets vy to 10. That is the
        // extra jump in the air.
        Host.Frame(Dt, KeyCode.Space);
        Assert.Equal(10, rig.velocity.y);
        Frames(10);
        // A third press does not reset vy, so only one jump in the air is allowed.
        Host.Frame(Dt, KeyCode.Space);
        Assert.True(rig.velocity.y < 10);
        Frames(70);
        Assert.True(h.anim.GetBool("Cae"));
        Segundos(2);
        // After landing the hero rests between y 1 and 1.2, and the Salta flag has cleared.
        Assert.InRange(h.transform.position.y, 1, 1.2f);
        Assert.False(h.anim.GetBool("Salta"));
    }

    [Fact]
    public void Atraviesa_la_plataforma_y_se_queda_encima()
    {
        // At x 10 the hero stands under the platform.
        Pon(h, 10, 1);
        Host.Frame(Dt, KeyCode.Space);
        Frames(3);
        // Three frames into the jump, the platform's collider has become a trigger, so the hero
        // passes up through it.
        Assert.True(n.plataforma.GetComponent<Collider2D>().isTrigger);
        Segundos(3);
        // Once the hero is above it, the collider turns solid again and holds him between y 4.25
        // and 4.45.
        Assert.False(n.plataforma.GetComponent<Collider2D>().isTrigger);
        Assert.InRange(h.transform.position.y, 4.25f, 4.45f);
    }

    [Fact]
    public void El_ataque_hiere_al_primer_enemigo_de_la_linea()
    {
        // The target stands at x 1.2 on the Enemigo layer, inside the attack's reach.
        GameObject blanco = Nivel1.Caja("Blanco", 1.2f, 1, 1, 2, capa: Nivel1.Capa("Enemigo"));
        Enemigo e = blanco.AddComponent<Enemigo>();
        e.vida = 5;
        Host.Frame(Dt, KeyCode.A);
        // One attack takes 2 points: 5 becomes 3.
        Assert.Equal(3, e.vida);
        Assert.True(h.anim.GetBool("Ataque"));
        Frames(1);
        // The Ataque flag stays up for a single frame only.
        Assert.False(h.anim.GetBool("Ataque"));
        // At x 4 the enemy is out of reach, so a second attack leaves vida at 3.
        Pon(e, 4, 1);
        Host.Frame(Dt, KeyCode.A);
        Assert.Equal(3, e.vida);
    }

    [Theory]
    [InlineData(KeyCode.RightArrow, 1)]
    [InlineData(KeyCode.LeftArrow, -1)]
    public void La_bola_de_fuego_sale_de_la_mano_hacia_donde_mira(KeyCode flecha, float dir)
    {
        // The fire power is granted directly. The arrow frame and the idle frame set the facing
        // without keeping the hero walking when D is pressed.
        h.disparo = true;
        Host.Frame(Dt, flecha);
        Frames(1);
        Host.Frame(Dt, KeyCode.D);
        FireBall bola = Object.FindObjectOfType<FireBall>();
        Assert.Equal(dir, bola.dir);
        Assert.Equal(dir, MathF.Sign(bola.transform.localScale.x));
        Assert.Equal(h.Mano.position.x, bola.transform.position.x);
        Assert.True(h.fire.isPlaying);
        // Mana starts at 3, and each shot costs 1.
        Assert.Equal(2, h.Mana);
        Segundos(0.5f);
        // In 0.5 s the ball covers 5 units, a speed of 10 per second. The last argument compares
        // to one decimal place.
        Assert.Equal(h.Mano.position.x + 5 * dir, bola.transform.position.x, 1);
        Segundos(0.6f);
        // Unity's == reports a destroyed object as null, so by 1.1 s the ball is gone.
        Assert.True(bola == null);
    }

    [Fact]
    public void S_lanza_hielo_y_D_con_S_solo_fuego()
    {
        // Only the ice power is granted, so S fires one IceBall and spends 1 mana.
        h.disparo2 = true;
        Host.Frame(Dt, KeyCode.S);
        Assert.Single(Object.FindObjectsOfType<IceBall>());
        Assert.True(h.ice.isPlaying);
        Assert.Equal(2, h.Mana);
        h.disparo = true;
        Frames(1);
        // D and S pressed on the same frame fire only the fireball. The ice ball count stays at
        // one.
        Host.Frame(Dt, KeyCode.D, KeyCode.S);
        Assert.Single(Object.FindObjectsOfType<IceBall>());
        Assert.Single(Object.FindObjectsOfType<FireBall>());
    }

    [Fact]
    public void Sin_poder_o_sin_mana_no_dispara_y_la_mana_vuelve()
    {
        // Without either power, D and S do nothing, and mana stays at 3.
        Host.Frame(Dt, KeyCode.D, KeyCode.S);
        Assert.Equal(3, h.Mana);
        h.disparo = true;
        h.Mana = 0;
        Frames(1);
        Host.Frame(Dt, KeyCode.D);
        Assert.Empty(Object.FindObjectsOfType<FireBall>());
        // From 0, mana reaches 2 within 4.1 s.
        Segundos(4.1f);
        Assert.Equal(2, h.Mana);
        // That rate would give at least 6 more points over 10 s, yet 3 is expected, so mana
        // refills only up to 3.
        Segundos(10);
        Assert.Equal(3, h.Mana);
    }

    [Fact]
    public void La_hoguera_da_el_fuego_con_D()
    {
        // The bonfire is at x 5. Two frames let the prompt and the dialog frame appear.
        Pon(h, 5, 1);
        Frames(2);
        Assert.True(h.AsimilaFuego.enabled);
        Assert.True(n.gm.marcodialog.enabled);
        Assert.Equal(h.hoguera, h.AsimilaFuego.text);
        // D takes the fire: the power and its icon turn on, the prompt closes, and the bonfire's
        // animation stops, leaving the hogueraApagada sprite.
        Host.Frame(Dt, KeyCode.D);
        Assert.True(h.disparo);
        Assert.True(h.IconFuego.activeSelf);
        Assert.False(h.AsimilaFuego.enabled);
        Assert.False(n.gm.marcodialog.enabled);
        Assert.False(n.hoguera.GetComponent<Animator>().enabled);
        Assert.Same(h.hogueraApagada, n.hoguera.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void La_fuente_de_hielo_da_el_hielo_con_S()
    {
        // The ice fountain is at x 23. It reuses the AsimilaFuego label, this time with iceText.
        Pon(h, 23, 1);
        Frames(2);
        Assert.Equal(h.iceText, h.AsimilaFuego.text);
        Host.Frame(Dt, KeyCode.S);
        Assert.True(h.disparo2);
        Assert.True(h.IconHielo.activeSelf);
        Assert.False(h.AsimilaFuego.enabled);
    }

    [Fact]
    public void Los_checkpoints_se_relevan_y_la_Deadzone_devuelve_al_ultimo()
    {
        // The level's checkpoint is at x 16. Touching it raises Activo and plays the checkpoint
        // sound.
        Pon(h, 16, 1);
        Frames(1);
        Animator primero = n.checkpoint.GetComponent<Animator>();
        Assert.True(primero.GetBool("Activo"));
        Assert.True(n.gm.checkpointSound.isPlaying);
        // A second checkpoint needs only the "Checkpoint" tag and an Animator for the hero to
        // treat it like the first.
        GameObject otro = Nivel1.Caja("Checkpoint2", 26, 1, 1, 2, true, "Checkpoint");
        Animator segundo = otro.AddComponent<Animator>();
        Pon(h, 26, 1);
        Frames(1);
        // Touching the new checkpoint lowers Activo on the old one, so only one is active.
        Assert.False(primero.GetBool("Activo"));
        Assert.True(segundo.GetBool("Activo"));

        h.vidas = 2;
        h.Mana = 0;
        // The point (46.5, -5.5) lies in the Deadzone. Falling there returns the hero to the last
        // checkpoint at x 26, with vidas back at 6 and mana at 3.
        Pon(h, 46.5f, -5.5f);
        Frames(1);
        Assert.Equal(26, h.transform.position.x);
        Assert.Equal(6, h.vidas);
        Assert.Equal(3, h.Mana);
    }

    [Theory]
    [InlineData(5, 6)]
    [InlineData(6, 6)]
    public void La_pocion_cura_por_debajo_del_maximo_y_se_gasta(int vidas, int quedan)
    {
        // 5 is healed to the maximum of 6, and 6 stays at 6. The potion plays its sound and is
        // used up in both cases.
        h.vidas = vidas;
        Pon(h, 18, 1);
        Frames(1);
        Assert.Equal(quedan, h.vidas);
        Assert.True(h.potionSound.isPlaying);
        Frames(1);
        Assert.True(n.pocion == null);
    }

    [Fact]
    public void El_coleccionable_suma_uno()
    {
        // The collectible is at x 20. It is removed and adds 1 to colecCuenta.
        Pon(h, 20, 1);
        Frames(2);
        Assert.True(h.colec.isPlaying);
        Assert.True(n.coleccionable == null);
        Assert.Equal(1, n.gm.colecCuenta);
    }

    [Fact]
    public void Un_proyectil_hiere_y_el_parpadeo_protege()
    {
        h.tiempoInvulnerabilidad = 1;
        SpriteRenderer sprite = h.GetComponentInChildren<SpriteRenderer>();
        // Each bullet is spawned at x 0, with 2 damage and a 5 s lifetime. It is gone within two
        // frames, so it vanishes on contact, not by expiring.
        GameObject Bala()
        {
            GameObject b = Nivel1.Caja("Bala", 0, 1, 0.5f, 0.5f, true);
            b.AddComponent<Proyectil>().Daño = 2;
            b.GetComponent<Proyectil>().lifeT = 5;
            Frames(2);
            return b;
        }
        Assert.True(Bala() == null);
        // The first hit takes vidas from 6 to 4 and starts the blink by hiding the sprite.
        Assert.Equal(4, h.vidas);
        Assert.False(sprite.enabled);
        // A hit during the 1 s invulnerability still removes the bullet, but deals no damage.
        Assert.True(Bala() == null);
        Assert.Equal(4, h.vidas);
        Segundos(1.5f);
        // By 1.5 s the protection has ended, and the sprite shows again.
        Assert.True(sprite.enabled);
        h.RecibeDaño(3);
        Assert.Equal(1, h.vidas);
        // A second RecibeDaño(3) straight after the first leaves vidas at 1.
        h.RecibeDaño(3);
        Assert.Equal(1, h.vidas);
    }

    [Fact]
    public void El_cambio_lleva_al_nivel_2_que_empieza_con_fuego()
    {
        // The level exit is at x 68. Touching it sets nivel to 2 and asks for the "Nivel 2" scene.
        Pon(h, 68, 1);
        Frames(1);
        Assert.Equal(2, n.gm.nivel);
        Assert.Equal("Nivel 2", Escena);

        Nivel1 nivel2 = new Nivel1();
        // Set before any frame runs, so the new level's start already sees level 2 and grants
        // fire.
        nivel2.gm.nivel = 2;
        nivel2.gm.dialogosTuto = new string[0];
        Frames(2);
        Assert.True(nivel2.heroe.disparo);
        Assert.True(nivel2.heroe.IconFuego.activeSelf);
    }

    [Fact]
    public void Los_disparadores_de_la_historia()
    {
        // The musicBoss trigger starts the boss music, mutes MusicaFondo2 and removes itself in
        // the same frame.
        Toca("MusicaBoss", "musicBoss");
        Assert.True(n.gm.musicBoss.isPlaying);
        Assert.Equal(0, n.gm.MusicaFondo2.volume);
        Assert.Empty(GameObject.FindGameObjectsWithTag("musicBoss"));

        // At x 55 the umbriel component is enabled.
        Pon(h, 55, 1);
        Frames(1);
        Assert.True(n.umbriel.enabled);

        DialogosArmeth dialogo = new GameObject("Armeth").AddComponent<DialogosArmeth>();
        dialogo.enabled = false;
        // The BossTrigger makes Armeth speak and disables the hero's controller, clearing Corre so
        // he does not keep running.
        Toca("BossTrigger", "BossTrigger");
        Assert.True(dialogo.Habla);
        Assert.False(h.enabled);
        Assert.False(h.anim.GetBool("Corre"));
        Frames(1);
        // Unlike the music trigger, the boss trigger is only gone one frame later.
        Assert.Empty(GameObject.FindGameObjectsWithTag("BossTrigger"));
    }

    [Fact]
    public void El_activador_grita_y_enciende_los_generadores()
    {
        // A second Nivel1 is built here instead of using n.
        Nivel1 nivel = new Nivel1();
        nivel.gm.dialogosTuto = new string[0];
        GeneraRandomBoss generador = new GameObject("Generador").AddComponent<GeneraRandomBoss>();
        generador.enabled = false;
        Frames(1);
        // The box tagged "activador" is placed at x 0.
        Nivel1.Caja("Activador", 0, 1, 1, 1, true, "activador");
        Frames(1);
        Assert.True(nivel.gm.shadowScream.isPlaying);
        Assert.True(generador.enabled);
    }
}
