/*
 * A rock that stays kinematic and still until congelado is set, which Congela does. It then
 * becomes a dynamic, blue-tinted physics body that takes 100 vida from each Enemigo overlapping
 * its trigger on each physics step.
 */
using UnityEngine;

public class Roca : MonoBehaviour
{
    public bool congelado;

    Rigidbody2D rig;

    SpriteRenderer render;

    Enemigo enem;

    
   
    // Start is called before the first frame update
    void Start()
    {
        congelado = false;

        rig = GetComponent<Rigidbody2D>();
        rig.bodyType = RigidbodyType2D.Kinematic;

        render = GetComponent<SpriteRenderer>();

        
    }

    // Update is called once per frame
    void Update()
    {
        // The state is reapplied every frame to follow the flag. Going back to kinematic also
        // zeroes velocity so the rock stops where it is.
        if(congelado){
            rig.bodyType = RigidbodyType2D.Dynamic;
            render.color = new Color(158f / 255f, 182f / 255f, 255f / 255f, 1f);
        }
        else{
            rig.bodyType = RigidbodyType2D.Kinematic;
            rig.velocity = new Vector2(0f, 0f);
            render.color = Color.white;
        }

       
    }

    void OnTriggerStay2D(Collider2D collider){
        if(congelado && collider.GetComponent<Enemigo>()){
            enem = collider.gameObject.GetComponent<Enemigo>();
            enem.vida -= 100;
        }
    }
}
