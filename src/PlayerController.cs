/*
 * Drives the hero every frame. Update reads the keys, sets facing and speed, fires shots and
 * checks for respawn, then passes one-frame flags to the Animator. Flags such as ataque, fuego and
 * hielo are raised by the input methods and cleared at the end of Animaciones, so the animator
 * sees each one only on the frame it was raised. Trigger callbacks handle checkpoints, pickups,
 * damage, the scene change and the start of the boss fight, while OnTriggerStay2D unlocks the fire
 * and ice powers that gate Dispara. Mana refills through a self-rescheduling Invoke, and damage
 * opens a blinking window during which dañado blocks further hits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    // Variables
    public Transform Pie, Mano, Cabesa, FrontCheck1, FrontCheck2;
    /// <summary>
    /// alturaSalto is applied as an upward speed, not a height. tiempoInvulnerabilidad sets the
    /// blink length in Invulnerabilidad. TiempoGeneraMana is the number of seconds between single
    /// points of mana refill.
    /// </summary>
    public float VelX, alturaSalto, tiempoInvulnerabilidad, TiempoGeneraMana;
    /// <summary>
    /// Respawn runs once vidas drops below 1 and refills it to 6, while pickups raise it only up to
    /// maxVidas. Mana costs one point per shot and refills up to MaxMana.
    /// </summary>
    public int vidas, MaxMana, Mana, DañoEnemigo, maxVidas;
    Rigidbody2D rig;
    float dir;
    /// <summary>
    /// Dialog lines shown in AsimilaFuego while the player stands at a bonfire or an ice source.
    /// </summary>
    public string hoguera, iceText;
    public Text AsimilaFuego;

	// Booleanos
	bool dobleSalto, corre, salto, cae, ataque, dañado, fuego, hielo;
    public Animator anim;
    // Acciones
    public GameObject bolaFuego,bolaHielo, checkPointINI, IconFuego, IconHielo, atkA, atkB;
	/// <summary>
	/// Unlock flags for the fire shot (D key) and the ice shot (S key); Dispara is reached only
	/// when the matching flag is true.
	/// </summary>
	public bool disparo,disparo2;
    /// <summary>
    /// Current respawn point: it starts as checkPointINI and is replaced by each Checkpoint trigger
    /// touched.
    /// </summary>
    GameObject CheckPt;
	DialogosArmeth Armt;
	/// <summary>
	/// Shot type chosen in Update just before Dispara: 1 for fire, 2 for ice.
	/// </summary>
	int control;
	GameManager gm;

	public Sprite hogueraApagada;

	/// <summary>
	/// Collected once in Start and enabled all together when an activador trigger is touched.
	/// </summary>
	GeneraRandomBoss[] generaVidas;

	public AudioSource fire, ice, colec;
	public AudioSource potionSound;

	public GameObject Shadows, Armeth;

	void Start()
    {
		// Obtenemos el Rigidbody
		rig = GetComponent<Rigidbody2D>();
		gm = FindObjectOfType<GameManager>().GetComponent<GameManager>();
        // Obtenemos la direccion inicial de nuestro personaje 
        dir = transform.localScale.x;

        // Salto y doble salto
        dobleSalto = false;

        // Reseteo al Checkpoint/Posición inicial
        CheckPt = checkPointINI;
        transform.position = new Vector3(CheckPt.transform.position.x, CheckPt.transform.position.y, 0);

        // Iniciamos la mana
        Mana = MaxMana;

        // Del inicio estaran desactivados los iconos de cada color (lo activaremos en el momento que obtengamos algun poder)
        IconFuego.SetActive(false);
        IconHielo.SetActive(false);

        // Mana con el tiempo
        Invoke("GeneraMana", TiempoGeneraMana);

        //Comprobamos si en la escena actual hay generadores de vida o pociones
        generaVidas = FindObjectsOfType<GeneraRandomBoss>();


		// en el nivel 2 tendremos directamente el poder del fuego sin cambio
		if (gm.nivel == 2)
		{
			// Level 2 starts with fire already unlocked; the cambio trigger sets gm.nivel to 2
			// before it loads that scene.
			disparo = true;
			IconFuego.SetActive(true);
		}
    }

    private void Update()
    {
		// Obligamos a la coordenada Z a mantener su valor en 0 para evitar comportamientos erroneos
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		// Comprobamos la direccion en la que nos movemos
		Direction();

		// Realizamos el movimiento
		Movement();

		// Ataque
		if (Input.GetKeyDown(KeyCode.A))
		{
			Ataca();
		}
		else
			ataque = false;
		// Disparo de fuego o hielo
		if (Input.GetKeyDown(KeyCode.D))
		{
			if (disparo == true)
			{
				control = 1;
				Dispara();
			}
		}
		else
        {
            // S is read only when D was not pressed this frame, so pressing both keys at once
            // fires only the fire shot.
            if (Input.GetKeyDown(KeyCode.S))
            {
                if (disparo2 == true)
                {
                    control = 2;
                    Dispara();
                }
        }
		}
		// Si la velocidad es mayor que 0 apagaremos el boxCollider2D (para que no choquemos)
		if (rig.velocity.y > 0f)
            if (Cabesa != null)
                {
				    // While the player rises, a line from the body to the Cabesa probe on the
				    // Suelo layer finds a platform overhead; one tagged JumpThu becomes a trigger
				    // so the player passes up through it, and OnTriggerExit2D makes Suelo-layer
				    // colliders solid again.
				    RaycastHit2D hit = Physics2D.Linecast(transform.position, Cabesa.position, 1 << LayerMask.NameToLayer("Suelo"));
				    if (hit)
				    {
					    if (hit.collider.gameObject.CompareTag("JumpThu"))
						    hit.collider.isTrigger = true;
				    }
			    }
		// comprobaremos que si morimos nos respawnearemos
		Respawn();
		// Animaciones
		Animaciones();
    }

    void Direction()
    {
        // Si apretamos izquierda izquierda invertiremos la escala y direccion
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        // Si apretamos derecha vovlvemos las escalas a 1 (sin flip)
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        // Once an arrow has been pressed, dir is +1 or -1 and keeps the last facing while neither
        // arrow is held; speed, shot direction and the front probes all multiply by it.
        dir = transform.localScale.x;
    }

    void Movement()
    {
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
        {
            // Holding LeftShift doubles the speed: with VelX 3 the hero moves at 6 units per
            // second toward dir, and corre is true either way.
            if (Input.GetKey(KeyCode.LeftShift))
            {
                rig.velocity = new Vector2(2 * VelX * dir, rig.velocity.y);
                corre = true;
            }
            else
            {
                rig.velocity = new Vector2(VelX * dir, rig.velocity.y);
                corre = true;
            }
        }
        else
        {
            rig.velocity = new Vector2(0, rig.velocity.y);
            corre = false;
        }

        // Es para evitar problemas en el movimiento de los plataformas móviles
        RaycastHit2D hit1 = Physics2D.Linecast(FrontCheck1.position, FrontCheck1.position + new Vector3(0.55f * dir, 0, 0));
        RaycastHit2D hit2 = Physics2D.Linecast(FrontCheck1.position + new Vector3(0, 0.51f, 0), FrontCheck1.position + new Vector3(0.55f * dir, 0.51f, 0));
        RaycastHit2D hit3 = Physics2D.Linecast(FrontCheck1.position + new Vector3(0, -0.51f, 0), FrontCheck1.position + new Vector3(0.55f * dir, -0.51f, 0));

        // Horizontal speed is cancelled when at least one ray hits a non-trigger collider and at
        // least one ray hits an object without a Congela component; the two tests need not apply
        // to the same ray.
        if ((hit1 && hit1.collider.isTrigger == false) || (hit2 && hit2.collider.isTrigger == false) || (hit3 && hit3.collider.isTrigger == false))
        {
            if ((hit1 && !hit1.collider.gameObject.GetComponent<Congela>()) || (hit2 && !hit2.collider.gameObject.GetComponent<Congela>()) || (hit3 && !hit3.collider.gameObject.GetComponent<Congela>()))
            {
                    rig.velocity = new Vector2(0, rig.velocity.y);
            }
        }

        // Si pulsamos espacio comprobamos que puede saltar y realizamos el salto
        if (Input.GetKeyDown(KeyCode.Space) && PuedeSaltar())
        {
            // alturaSalto replaces the vertical speed instead of adding to it, so a double jump
            // made while falling gives the same lift as the first jump.
            rig.velocity = new Vector2(rig.velocity.x, alturaSalto);
        }
    }

    /// <summary>
    /// On the ground it refills the air jump and allows the jump; in the air it allows one jump
    /// while dobleSalto holds and then spends it. Trace: ground press gives true and dobleSalto
    /// true, air press gives true and dobleSalto false, a second air press gives false. It runs
    /// only on a Space press, because the &amp;&amp; in Movement skips it otherwise, so only a
    /// grounded press refills the air jump.
    /// </summary>
    bool PuedeSaltar()
    {
        // Comprobamos que el pie del player este tocando con el suelo (Su posición + el rigidbody que despues de manipulado sera el suelo)
        if (Physics2D.Linecast(transform.position, Pie.position, 1 << LayerMask.NameToLayer("Suelo")))
        {
            dobleSalto = true;
            return true;
        }
        else
        {
            if (dobleSalto)
            {
                dobleSalto = false;
                return true;
            }
            else
            {
                return false;
            }

        }
    }

    public void Ataca()
    {
        ataque = true;

        // Only the first collider on the Enemigo layer between atkA and atkB is hit, once per A
        // press, and it must carry an Enemigo component; for example vida 5 with DañoEnemigo 2
        // leaves 3.
        RaycastHit2D hit = Physics2D.Linecast(atkA.transform.position, atkB.transform.position, 1 << LayerMask.NameToLayer("Enemigo"));
        Debug.DrawLine(atkA.transform.position, atkB.transform.position, Color.red);
        if (hit)
        {
            hit.collider.gameObject.GetComponent<Enemigo>().vida -= DañoEnemigo;

		}
    }

	void Dispara()
	{
		// Nothing happens at zero mana. Each shot costs one point, so with MaxMana 3 a fourth
		// quick shot is refused until GeneraMana adds a point.
		if (Mana > 0)
		{
			// fuego
			if (control == 1)
			{
				fuego = true;
				// The template itself gets the direction, the sign of its scale and the hand
				// position before it is cloned, so the copy inherits them; for example a template
				// with scale x 0.5 facing left gets -0.5.
				bolaFuego.GetComponent<FireBall>().dir = dir;
				bolaFuego.transform.localScale = new Vector3(Mathf.Abs(bolaFuego.transform.localScale.x) * dir, bolaFuego.transform.localScale.y, bolaFuego.transform.localScale.z);
				bolaFuego.transform.position = Mano.transform.position;
				Instantiate(bolaFuego);
				if (fire.GetComponent<AudioSource>()!=null)
					fire.Play();
				Mana--;
			}
			// hielo
			else if (control == 2)
			{
				if (ice.GetComponent<AudioSource>() != null)
					ice.Play();
				hielo = true;
				bolaHielo.GetComponent<IceBall>().dir = dir;
				bolaHielo.transform.localScale = new Vector3(Mathf.Abs(bolaHielo.transform.localScale.x) * dir, bolaHielo.transform.localScale.y, bolaHielo.transform.localScale.z);
				bolaHielo.transform.position = Mano.transform.position;
				Instantiate(bolaHielo);
				Mana--;
			}
		}
	}

	void Respawn()
    {
        // Falling below 1 life, through damage or a Deadzone that sets vidas to 0, moves the
        // player to CheckPt and refills lives to 6 and mana to MaxMana on that same frame.
        if(vidas < 1)
        {
            transform.position = CheckPt.transform.position;
            vidas = 6;
            Mana = MaxMana;
        }
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
        // Si chocamos con los PuntosdeControl/Checkpoints les pasamos la animacion de onda
        if (collision.gameObject.CompareTag("Checkpoint"))
        {
            // The old checkpoint's Activo flag is cleared before CheckPt is replaced, so only the
            // latest one shows as active; the sound plays only when the new checkpoint has an
            // Animator.
            if (CheckPt.GetComponent<Animator>())
            {
                CheckPt.GetComponent<Animator>().SetBool("Activo", false);
            }
            CheckPt = collision.gameObject;
            if (CheckPt.GetComponent<Animator>())
            {
                CheckPt.GetComponent<Animator>().SetBool("Activo", true);
                gm.checkpointSound.Play();
            }
        }

        // Si tocamos las paredes moriremos
        if (collision.gameObject.CompareTag("Deadzone"))
		{
            vidas = 0;
        }

        // Si tocamos algun generador de vida o pocion lo destruiremos y si no estamops lleno de vida nos dará 1 (en el caso de las vidas)
        if (collision.gameObject.CompareTag("vida"))
        {
            // The potion is consumed and its sound plays even at full health; lives rise only
            // while below maxVidas.
            if (vidas < maxVidas)
            {
                vidas += 1;
            }
            potionSound.Play();
            Destroy(collision.gameObject);
        }

	
        if (collision.CompareTag("cambio"))
        {
            // nivel is changed before the load because Start checks gm.nivel == 2 to grant fire at
            // once.
            gm.nivel = 2;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Nivel 2");

        }

        if (collision.CompareTag("coleccionable"))
        {
            if (colec.GetComponent<AudioSource>() != null)
                colec.Play();
            Destroy(collision.gameObject);
            gm.colecCuenta++;        }

        if (collision.CompareTag("musicBoss"))
        {
            // The trigger is destroyed and the background music silenced only when gm.musicBoss's
            // object has an AudioSource.
            if (gm.musicBoss.GetComponent<AudioSource>())
            {
                gm.musicBoss.Play();
                Destroy(collision.gameObject);
                gm.MusicaFondo2.volume = 0f;
            }
        }

        if (collision.gameObject.GetComponent<Proyectil>())
        {
            // During the blink window the projectile is still destroyed but deals no damage.
            if (!dañado)
            {
                vidas -= collision.gameObject.GetComponent<Proyectil>().Daño;
                Dañado();
            }

            Destroy(collision.gameObject);
        }
        if (collision.GetComponent<Umbriel>())
        {
            collision.GetComponent<Umbriel>().enabled = true;
        }

        if (collision.CompareTag("BossTrigger"))
        {
			Destroy(collision.gameObject);
			Armt = FindObjectOfType<DialogosArmeth>();
			Armt.Habla = true;

			// desactivamos animaciones
			salto = corre = cae = ataque = fuego = hielo = false;
			anim.SetBool("Corre", corre);
			anim.SetBool("Ataque", ataque);
			anim.SetBool("Salta", salto);
			anim.SetBool("Cae", cae);
			anim.SetBool("Fuego", fuego);
			anim.SetBool("Hielo", hielo);
			// y desactivamos comportamiento
			enabled = false;

		}

		if (collision.CompareTag("activador"))
		{
			gm.shadowScream.Play();
			for (int i = 0; i < generaVidas.Length; i++)
			{
				generaVidas[i].GetComponent<GeneraRandomBoss>().enabled = true;
			}
		}


	}

	public void OnTriggerStay2D(Collider2D collider)
    {
        // Runs on each physics step while the player is inside. Until fire is owned the bonfire
        // text is shown, and pressing D grants fire, hides the dialog, stops the bonfire Animator
        // and swaps in the unlit sprite; once disparo is true this branch is skipped.
        if (collider.gameObject.CompareTag("hoguera") && disparo==false)
        {
            // TEXTO DIÁLOGO ACTIVO
            AsimilaFuego.enabled = true;
            gm.marcodialog.enabled = true;
            AsimilaFuego.text = hoguera;

            //Obtenemos el poder del fuego
            if (Input.GetKeyDown(KeyCode.D))
            {
                disparo = true;
                IconFuego.SetActive(true);

                AsimilaFuego.enabled = false;
                gm.marcodialog.enabled = false;
                collider.GetComponent<Animator>().enabled = false;

                collider.GetComponent<SpriteRenderer>().sprite = hogueraApagada;
            }
        }

        // The ice source works the same way with S, but it leaves the source's sprite and Animator
        // unchanged.
        if (collider.gameObject.CompareTag("ice") && disparo2 == false)
        {
            AsimilaFuego.enabled = true;
            gm.marcodialog.enabled = true;
            if (iceText != null)
            AsimilaFuego.text = iceText;
            //Obtenemos el poder del hielo
            if (Input.GetKeyDown(KeyCode.S))
            {
                disparo2 = true;
                IconHielo.SetActive(true);
                AsimilaFuego.enabled = false;
                gm.marcodialog.enabled = false;
            }
        }
    }

    public void Dañado()
    {
        // The blink starts only when the player is not already hurt, and dañado stays true until
        // Invulnerabilidad finishes.
        if (!dañado)
        {
            dañado = true;
            StartCoroutine(Invulnerabilidad());
        }
    }
    void Invulnerable()
    {
        dañado = false;
    }

    public void DejaDeAtacar()
    {
        ataque = false;
        fuego = false;
        hielo = false;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // A collider on the Suelo layer that the player leaves is set back to solid; when JumpThu
        // platforms sit on that layer, this undoes the trigger switch made in Update.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Suelo"))
            collision.isTrigger = false;
    }
    void Animaciones()
    {
        // Definimos la animacion de saltar comprobando que la velocidad en el eje Y es distinta de 0
        salto = rig.velocity.y > 0.1f || rig.velocity.y < -0.1;
        // Pasamos cada boleano a la animacion
        anim.SetBool("Corre", corre);
        anim.SetBool("Ataque", ataque);
        anim.SetBool("Salta", salto);
        // Definimos la animacion de caer para que se active al querer caer con la animacion de salto
        cae = salto && rig.velocity.y < 0;
        // Volvemos a pasar los boleanos
        anim.SetBool("Cae", cae);
        anim.SetBool("Fuego", fuego);
        anim.SetBool("Hielo", hielo);

        // Variable para activar o desactivar la variable al terminar la animación de ataque
        DejaDeAtacar();
    }

    /// <summary>
    /// Adds one point per call up to MaxMana and always schedules itself again, so the refill runs
    /// for the life of the component; with TiempoGeneraMana 2, mana goes from 1 to 4 in about 6
    /// seconds.
    /// </summary>
    void GeneraMana()
    {
        // si nuestra mana es menor a la maxima
        if (Mana < MaxMana)
        {
            // regenerara
            Mana++;
        }
        // pasado el tiempo TiempoGeneraMana el metodo creará otra regeneración de mana
        Invoke("GeneraMana", TiempoGeneraMana);
	}

	// Duplicado de daño del metodo Dañado con Daño dinámico para el boss
	public void RecibeDaño(int daño)
	{
		// Works like the projectile path but takes the damage amount from the caller, and it is
		// ignored while dañado is true.
		if (!dañado)
		{
			vidas -= daño;
			Dañado();
		}
	}

	// Corrutina para que parpadee
	IEnumerator Invulnerabilidad()
	{

		if (this.gameObject.GetComponentInChildren<SpriteRenderer>())
		{
			// 15 toggles of tiempoInvulnerabilidad / 10 seconds each, so a setting of 1 second
			// gives a 1.5 second blink. An odd number of toggles leaves the sprite hidden, which
			// is why it is shown again after the loop.
			for (int i = 0; i < 15; i++)
			{
				this.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = !this.gameObject.GetComponentInChildren<SpriteRenderer>().enabled;
				yield return new WaitForSeconds(tiempoInvulnerabilidad / 10);
			}
		}
		this.gameObject.GetComponentInChildren<SpriteRenderer>().enabled = true;
		dañado = false;
		yield return null;
	}
}
