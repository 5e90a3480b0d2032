/*
 * Shared health and damage data for enemies, whose scripts read vida. Muere may spawn the drop,
 * sets the boss "Dead" animation for objects tagged Shadow, and destroys the object. Daño
 * line-casts on the Player layer between Daño1 and Daño2 and calls RecibeDaño with daño. suena
 * plays the GameManager death sound that matches the enemy's type.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour
{
    public int vida;
    public int daño;
    public GameObject drop;
    public Animator animBoss;
    public Transform Daño1;
    public Transform Daño2;
    public int probDrop = 50;

    GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        // The damage points are optional. Without them only a warning is logged, and Daño does
        // nothing.
        if(!Daño1 || !Daño2){
            Debug.LogWarning("Faltan los puntos en los que se hace daño (Opcionales), para objeto:" + this.gameObject.name);
        }
    }

    public void Muere(){
        // Random.Range(0,100) gives 0 to 99, so with probDrop 50 only 51 to 99 drop, a 49% chance;
        // probDrop 99 or higher never drops.
        if(drop && Random.Range(0,100)>probDrop){
            // The prefab is moved before copying so the spawned drop appears at this enemy.
            drop.transform.position = transform.position;
            Instantiate(drop);
            Debug.Log("dropeooo");
        }
        if(this.gameObject.CompareTag("Shadow")){
            animBoss.SetBool("Dead",true);
        }
        Destruye();
    }

    public void Destruye(){
        Destroy(gameObject);
    }

    public void Daño(){
        if(Daño1 && Daño2)
            {
                RaycastHit2D Atk = Physics2D.Linecast(Daño1.position,Daño2.position,1<<LayerMask.NameToLayer("Player"));
                if(Atk && Atk.collider.gameObject.GetComponent<PlayerController>()){
                PlayerController p = Atk.collider.gameObject.GetComponent<PlayerController>();
                p.RecibeDaño(daño);
                }
            }
    }

    public void suena(){
        if(gameObject.GetComponent<Bublin>()){
            if(gm.bublinMuerte!=null){
                gm.bublinMuerte.Play();
            }
        }else if(gameObject.GetComponent<Cephablin>()){
            if(gm.cephaMuerte!=null){
                gm.cephaMuerte.Play();
            }
        }
    }
}
