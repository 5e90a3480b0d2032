/*
 * Spawns Vida at this position at Start, then again after a random delay between MinValor and
 * MaxValor, rescheduling itself each time.
 */
using UnityEngine;

public class GeneraRandomBoss : MonoBehaviour
{
    public GameObject Vida;
    public float MaxValor;
    public float MinValor;
    // Start is called before the first frame update
    void Start()
    {
        Genera();
    }

    public void Genera(){
        // If MaxValor isn't greater than MinValor, it only logs and nothing spawns.
        if(MaxValor>MinValor){
            float time = Random.Range(MinValor,MaxValor);
            Vida.transform.position = transform.position;
            Instantiate(Vida);
            Invoke("Genera",time);
        }else{
            Debug.Log("EL MaxValor TIENE QUE SER MAYOR QUE MinValor!!!!");
        }
    }
}
