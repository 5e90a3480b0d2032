/*
 * Enemy that teleports between spawn points. Each frame ChooseSet picks SP_Set2 when the player is
 * right of separacion and SP_Set1 otherwise. Mueve jumps to a random point in that set and turns
 * the sprite toward the player, and Dispara fires through the child DisparoInteligente. It calls
 * Enemigo.Muere once vida reaches 0.
 */
using UnityEngine;

public class Shadows : MonoBehaviour
{
    public Transform[] SP_Set1;
    public Transform[] SP_Set2;

    Transform[] SP_Set;
    Transform SP;
    public Transform separacion;
    public float ATKTime;
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerController>().gameObject;
        ChooseSet();
    }

    // Update is called once per frame
    void Update()
    {
        ChooseSet();
        if(gameObject.GetComponent<Enemigo>().vida <= 0){
            gameObject.GetComponent<Enemigo>().Muere();
        }
    }

    void Mueve(){
        // The chosen set must contain a point whose x differs from the current x; otherwise this
        // loop doesn't end.
        do{
            SP = SP_Set[Random.Range(0,SP_Set.Length)];
        }while(transform.position.x==SP.position.x);
        transform.position = SP.position;
        // flipX is set when the player is to the right of the new position.
        GetComponent<SpriteRenderer>().flipX = player.transform.position.x>transform.position.x;
    }

    void ChooseSet(){
        if(player.transform.position.x > separacion.position.x){
            SP_Set = SP_Set2;
        }else{
            SP_Set = SP_Set1;
        }
    }

    public void Dispara(){
        gameObject.GetComponentInChildren<DisparoInteligente>().Dispara();
    }

    
}
