// The GameManager, its HUD and dialogs, on the start's Level 1 scene.
using UnityEngine;
using static Ayuda;

public class GameManagerTests
{
    [Fact]
    public void El_HUD_sigue_vidas_mana_y_coleccionables()
    {
        // With 4 lives and 2 mana, the first four of six hearts and two of three flames show; both
        // collectible texts read 1.
        Nivel1 n = Nivel();
        n.heroe.vidas = 4;
        n.heroe.Mana = 2;
        n.gm.colecCuenta = 1;
        Frames(1);
        Assert.Equal(new[] { true, true, true, true, false, false }, n.gm.Vidas.Select(v => v.activeSelf));
        Assert.Equal(new[] { true, true, false }, n.gm.FuegosMana.Select(v => v.activeSelf));
        Assert.Equal("1", n.gm.coleccionablesMax.text);
        Assert.Equal("1", n.gm.coleccionablesCuenta.text);
    }

    [Fact]
    public void El_tutorial_para_al_heroe_hasta_la_ultima_linea()
    {
        // Built without Nivel, the tutorial keeps its lines: on the first frame the first line
        // shows and the hero is disabled, so holding RightArrow leaves its x velocity at 0.
        Nivel1 n = new Nivel1();
        Frames(1, KeyCode.RightArrow);
        Assert.Equal(n.gm.dialogosTuto[0], n.gm.dialogos.text);
        Assert.True(n.gm.dialogos.enabled);
        Assert.False(n.heroe.enabled);
        Assert.Equal(0, n.heroe.GetComponent<Rigidbody2D>().velocity.x);
        // Space is down for one frame and up the next so Input sees a new press; the first press
        // shows the second line and the second closes text and frame, giving the hero back.
        Host.Frame(Dt, KeyCode.Space);
        Frames(1);
        Assert.Equal(n.gm.dialogosTuto[1], n.gm.dialogos.text);
        Host.Frame(Dt, KeyCode.Space);
        Frames(1);
        Assert.False(n.gm.dialogos.enabled);
        Assert.False(n.gm.marcodialog.enabled);
        Assert.True(n.heroe.enabled);
    }

    [Fact]
    public void Umbriel_habla_y_se_va()
    {
        Nivel1 n = Nivel();
        // At x 55 the hero meets Umbriel within two frames: the first line shows, the hero stops
        // and the music drops to 0.5. Two presses end the talk: hero and full volume return,
        // Umbriel is disabled with its Vete flag set, and desaparece hides its sprite.
        Pon(n.heroe, 55, 1);
        Frames(2);
        Assert.Equal(n.gm.dialogosUmbri[0], n.gm.dialogos.text);
        Assert.False(n.heroe.enabled);
        Assert.Equal(0.5f, n.gm.MusicaFondo.volume);
        Host.Frame(Dt, KeyCode.Space);
        Frames(1);
        Assert.Equal(n.gm.dialogosUmbri[1], n.gm.dialogos.text);
        Host.Frame(Dt, KeyCode.Space);
        Frames(2);
        Assert.False(n.gm.dialogos.enabled);
        Assert.False(n.umbriel.enabled);
        Assert.True(n.heroe.enabled);
        Assert.Equal(1, n.gm.MusicaFondo.volume);
        Assert.True(n.umbriel.anim.GetBool("Vete"));
        n.umbriel.SendMessage("desaparece");
        Assert.False(n.umbriel.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void La_pausa_para_todo_y_M_vuelve_al_menu()
    {
        Nivel1 n = Nivel();
        // Escape pauses at once, and timeScale 0 keeps the goblin still over 30 frames. M asks for
        // the Menu scene while paused; the M frame lets Escape be a fresh press again, restoring
        // timeScale 1, the hero, full volume and hiding the pause texts.
        Host.Frame(Dt, KeyCode.Escape);
        Assert.False(n.heroe.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.True(n.gm.pausaImg.enabled && n.gm.pausaText.enabled && n.gm.escapeText.enabled);
        Assert.Equal(0.5f, n.gm.MusicaFondo.volume);
        float x = n.goblin.transform.position.x;
        Frames(30);
        Assert.Equal(x, n.goblin.transform.position.x);
        Host.Frame(Dt, KeyCode.M);
        Assert.Equal("Menu", Escena);
        Host.Frame(Dt, KeyCode.Escape);
        Assert.True(n.heroe.enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.False(n.gm.pausaImg.enabled || n.gm.pausaText.enabled || n.gm.escapeText.enabled);
        Assert.Equal(1, n.gm.MusicaFondo.volume);
    }

    [Fact]
    public void Las_barras_de_los_enemigos_cercanos_muestran_su_vida()
    {
        Nivel1 n = Nivel();
        // The bar stays hidden until the hero is near, at x 28. With 2 lives the fill scale is
        // 0.4, as 2 of 5 gives, and its x is 0.4 - 1 = -0.6; at -1 lives the scale stops at 0 and
        // x at -1, and the bar copies the goblin's flipped scale.x of -1.
        barraEnemigos barra = n.goblin.GetComponent<barraEnemigos>();
        Frames(1);
        Assert.False(barra.barraGUI.activeSelf);
        Pon(n.heroe, 28, 1);
        n.goblin.GetComponent<Enemigo>().vida = 2;
        Frames(1);
        Assert.True(barra.barraGUI.activeSelf);
        Transform relleno = barra.barraGUI.transform.GetChild(0);
        Assert.Equal(0.4f, relleno.localScale.x);
        Assert.Equal(-0.6f, relleno.localPosition.x, 4);
        n.goblin.GetComponent<Enemigo>().vida = -1;
        n.goblin.transform.localScale = new Vector3(-1, 1, 1);
        Frames(1);
        Assert.Equal(0, relleno.localScale.x);
        Assert.Equal(-1, relleno.localPosition.x);
        Assert.Equal(-1, barra.barraGUI.transform.localScale.x);
    }

    [Fact]
    public void Sin_las_sombras_se_quitan_los_tentaculos()
    {
        // With a Sombras object as shadows, a TentaculoEspecial-tagged object survives two frames;
        // two frames after the shadows are destroyed it is gone.
        Nivel1 n = new Nivel1();
        n.gm.dialogosTuto = new string[0];
        n.gm.shadows = new GameObject("Sombras");
        GameObject tentaculo = new GameObject("Tentaculo") { tag = "TentaculoEspecial" };
        Frames(2);
        Assert.True(tentaculo != null);
        Object.Destroy(n.gm.shadows);
        Frames(2);
        Assert.True(tentaculo == null);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void Cada_nivel_pone_su_musica_y_paraMusica_la_para(int nivel)
    {
        // Level 1 plays MusicaFondo and level 2 MusicaFondo2 while the other stays silent;
        // paraMusica stops the one playing.
        Nivel1 n = new Nivel1();
        n.gm.nivel = nivel;
        Frames(1);
        AudioSource suena = nivel == 1 ? n.gm.MusicaFondo : n.gm.MusicaFondo2;
        AudioSource calla = nivel == 1 ? n.gm.MusicaFondo2 : n.gm.MusicaFondo;
        Assert.True(suena.isPlaying);
        Assert.False(calla.isPlaying);
        n.gm.SendMessage("paraMusica");
        Assert.False(suena.isPlaying);
    }
}
