/*
 * Sets the animator's "Atack" flag whenever a PlayerController collider lies within a radius of 7
 * units. instancia fires either a plain ball prefab or, when rojo is set, a DisparoInteligente
 * shot. "Muerte" is set once the Enemigo health drops below 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cephablin : MonoBehaviour
{
    public GameObject ball;
    GameObject[] bolas;
    int numBolas;
    Animator anim;
    public bool rojo;

    DisparoInteligente disp;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        disp = gameObject.GetComponent<DisparoInteligente>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<Enemigo>().vida < 1)
        {
            anim.SetBool("Muerte", true);
        }
    }

    public void compruebaDist(){
        Collider2D[] ray = Physics2D.OverlapCircleAll(transform.position, 7f);
        int i=0;
        // The search stops at the first collider that has a PlayerController. If none has one,
        // including an empty result, i ends equal to ray.Length.
        while(i<ray.Length &&  !ray[i].gameObject.GetComponent<PlayerController>()){
            i++;
        }
        if(i<ray.Length)
        {
            anim.SetBool("Atack", true);       
        }else{
            anim.SetBool("Atack", false);
        }
    }

    public void instancia()
    {
        if(!rojo)
            Instantiate(ball, transform.position, Quaternion.Euler(0,0,0));
        else{
            disp.Dispara();
        }
    }

}
