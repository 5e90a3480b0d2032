/*
 * Freezes a Roca when an IceBall touches it. The ball is destroyed, the rock's congelado flag is
 * set, and a timer clears the flag after tiempoDescongela seconds.
 */
using UnityEngine;

public class Congela : MonoBehaviour
{
    GameObject iceBall;

    Roca roca;

    bool llamado;

    public float tiempoDescongela;
    

    public void OnTriggerEnter2D(Collider2D collider){
        iceBall = collider.gameObject;

        if(iceBall.GetComponent<IceBall>() != null){
            Destroy(iceBall);
            // llamado stops a second timer from being scheduled while the rock is frozen. The ball
            // is destroyed even when this object has no Roca.
            if(!llamado && this.gameObject.GetComponent<Roca>()){
                roca = this.gameObject.GetComponent<Roca>();
                roca.congelado = true;

                Invoke("descongela", tiempoDescongela);
                llamado = true;
            }
           
        }

    }

    public void descongela(){
        llamado = false;
        roca.congelado = false;
    }
}
