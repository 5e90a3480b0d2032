/*
 * Lets fire shots hurt whatever object carries this component. A FireBall that touches it is
 * always destroyed, and then the target reacts by its kind: a Tentaculo plays its death animation,
 * an Enemigo loses 4 vida while above zero, with a hurt sound for Shadows or Armeth, and anything
 * else is destroyed.
 */
using UnityEngine;

public class Quema : MonoBehaviour
{
    GameObject ball;
	Enemigo enemy;
    public Animator anim;

	GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
		gm = FindObjectOfType<GameManager>();
	}

	public void OnTriggerEnter2D(Collider2D collider)
	{
        ball = collider.gameObject;

        if (ball.GetComponent<FireBall>() != null)
        {
            Destroy(ball);
           
                if (gameObject.CompareTag("Tentaculo"))
                {
                    anim.SetBool("Muerto", true);
                }
                else if(gameObject.GetComponent<Enemigo>())
                {
					enemy = gameObject.GetComponent<Enemigo>();
					// al lanzar un proyectil de fuego sobre armeth y shadows le restamos vida (de raiz solo iba multiplicada a los bichos--declarado enemy)
					if (enemy.vida > 0)
                    {
                        enemy.vida = enemy.vida - 4;

                        if (gameObject.GetComponent<Shadows>())
                        {
                            gm.shadowsDaño.Play();
						}
                        else if(gameObject.GetComponent<Armeth>())
                        {
                            gm.dañoboss.Play();
                        }
                    }
                }

				// Al golpear con el fuego la protuberancia del tronco de arbol... a desaparecer!
				else
                {
                    Destroy(gameObject);
                }
            
        }
    }

    /// <summary>
    /// Tentaculo objects are never destroyed in OnTriggerEnter2D, so this method is the only way
    /// this class removes them.
    /// </summary>
    public void Destruye()
    {
        Destroy(gameObject);
    }
}
