/*
 * Makes an enemy hop repeatedly in the direction it faces and turn around when something blocks
 * it. Each frame, Giro runs first and flips the sprite if a linecast to the front point hits the
 * "Suelo" layer or a short cast just beyond it hits "Enemigo". Salto then jumps only while
 * grounded. The saltando flag blocks further jumps until VuelveSalto clears it. "Muerte" is set
 * once the Enemigo health drops below 1.
 */
using UnityEngine;

public class Bublin : MonoBehaviour
{
    public Transform pie;
    public Transform frente;
    public float fuerzaSalto;
    public float tiempoSalto;
    public bool Izquierda;

    bool saltando;
    Animator anim;

    float dir= 1;

    // Start is called before the first frame update
    void Start()
    {
        if(Izquierda)
            transform.localScale = new Vector3(-1,1,1);
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Giro();

        // dir is read again after Giro, so a flip made this frame already sets the jump direction.
        // For example, localScale.x of -1 gives a velocity of (-fuerzaSalto, fuerzaSalto).
        dir = transform.localScale.x;
        if(!saltando)
            Salto();
        if(GetComponent<Enemigo>().vida < 1){
            anim.SetBool("Muerte",true);
        }
    }

    void Salto(){
        bool grounded = Physics2D.Linecast(transform.position,pie.transform.position,1<<LayerMask.NameToLayer("Suelo"));
        if(grounded)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(fuerzaSalto* dir,fuerzaSalto);
            saltando = true;

            // Without this delayed reset, saltando stays true and the enemy never jumps again.
            Invoke("VuelveSalto",tiempoSalto);
        }
    }

    void Giro(){
        bool grounded = Physics2D.Linecast(transform.position,frente.transform.position,1<<LayerMask.NameToLayer("Suelo"));
        bool enemy = Physics2D.Linecast(frente.transform.position,new Vector2(frente.transform.position.x + 0.1f* dir,frente.transform.position.y),1<<LayerMask.NameToLayer("Enemigo"));
        if(grounded || enemy)
        {
            transform.localScale = new Vector3(-dir,1,1);
        }
    }

    void VuelveSalto(){
        saltando = false;
    }


}
