// Cameras and scenery.
using UnityEngine;
using static Ayuda;

public class EscenarioTests
{
    [Fact]
    public void La_camara_sigue_al_heroe_sin_bajar_del_limite()
    {
        // Hero at (3, 4) puts the camera at (3, 6, -51), 2 units above. Far down at (46.5, -12),
        // kinematic so it stays there, the camera stops at y -9.5.
        Nivel1 n = Nivel();
        Pon(n.heroe, 3, 4);
        Frames(1);
        Vector3 c = n.camara.transform.position;
        Assert.Equal(3, c.x, 1);
        Assert.Equal(6, c.y, 1);
        Assert.Equal(-51, c.z);
        Pon(n.heroe, 46.5f, -12);
        n.heroe.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Frames(1);
        Assert.Equal(-9.5f, n.camara.transform.position.y);
    }

    [Fact]
    public void CamaraIntro_avanza_a_su_velocidad()
    {
        // In a new scene this camera moves alone: 2 units in 1 s at velx 2.
        Host.NewScene();
        CamaraIntro c = new GameObject("Camara").AddComponent<CamaraIntro>();
        c.velx = 2;
        Segundos(1);
        Assert.Equal(2, c.transform.position.x, 3);
    }

    [Fact]
    public void AlejaCamara_abre_la_camara_cuando_entra_el_heroe()
    {
        Nivel1 n = Nivel();
        // The camera keeps size 5 until the hero enters the zone at x 10, then widens toward
        // DistAlejado 8 over tiempoAlej 1 s: between 6 and 7 at 0.5 s, at 8 by 1.1 s.
        GameObject zona = Nivel1.Caja("Zona", 10, 1, 2, 2, true);
        AlejaCamara aleja = zona.AddComponent<AlejaCamara>();
        aleja.DistAlejado = 8;
        aleja.tiempoAlej = 1;
        Camera camara = n.camara.GetComponent<Camera>();
        Frames(30);
        Assert.Equal(5, camara.orthographicSize);
        Pon(n.heroe, 10, 1);
        Segundos(0.5f);
        Assert.InRange(camara.orthographicSize, 6, 7);
        Segundos(0.6f);
        Assert.InRange(camara.orthographicSize, 8, 8.1f);
    }

    [Fact]
    public void Nubes_echa_nubes_que_se_van_y_desaparece_lejos()
    {
        Host.NewScene();
        // All three cloud templates are one object. After 1.05 s a copy sits at x 100; ten frames
        // later it is 0.1 further left, 0.6 units per second. Its 1.5-second TiempoDestruccion
        // removes it while a single cloud remains, and moving the spawner to x 851 destroys it.
        Nubes nubes = new GameObject("Nubes").AddComponent<Nubes>();
        nubes.transform.position = new Vector3(100, 20, 0);
        GameObject nube = new GameObject("Nube");
        MovimientoNube mov = nube.AddComponent<MovimientoNube>();
        mov.TiempoDestruccion = 1.5f;
        Host.Prefab(nube);
        nubes.Nube1 = nubes.Nube2 = nubes.Nube3 = nube;
        Segundos(1.05f);
        MovimientoNube copia = Object.FindObjectOfType<MovimientoNube>();
        float x = copia.transform.position.x;
        Assert.Equal(100, x, 1);
        Frames(10);
        Assert.Equal(x - 0.1f, copia.transform.position.x, 3);
        Segundos(1.6f);
        Assert.True(copia == null);
        Assert.Single(Object.FindObjectsOfType<MovimientoNube>());
        nubes.transform.position = new Vector3(851, 20, 0);
        Frames(1);
        Assert.True(nubes == null);
    }

    [Fact]
    public void La_gema_sube_y_baja()
    {
        Host.NewScene();
        // The gem rises more than 0.2 in 1.5 s, then falls more than 0.2 below that height in the
        // next 1.5 s.
        MovimientoGema gema = new GameObject("Gema").AddComponent<MovimientoGema>();
        Segundos(1.5f);
        float arriba = gema.transform.position.y;
        Assert.True(arriba > 0.2f);
        Segundos(1.5f);
        Assert.True(gema.transform.position.y < arriba - 0.2f);
    }
}
