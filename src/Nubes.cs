/*
 * Spawns clouds at this object's position on a repeating timer. Every TiempoSalida seconds it
 * picks one of three cloud prefabs at random, then schedules itself again.
 */
using UnityEngine;

public class Nubes : MonoBehaviour
{
    public GameObject Nube1;
    public GameObject Nube2;
    public GameObject Nube3;
    public int TiempoSalida = 1;
    
    // Start is called before the first frame update
    void Start()
    {
        Invoke("GeneraNubes", TiempoSalida);
    }

    private void GeneraNubes(){
        // The int overload excludes the upper bound, so r is 0, 1 or 2. If the chosen prefab is
        // null, nothing spawns on that tick, but the next call is still scheduled.
        int r = Random.Range(0, 3);

        if(r == 0 && Nube1 != null){
            GameObject nube = Instantiate(Nube1);
            nube.transform.position = transform.position;
        } 
        else if (r == 1 && Nube2 != null){
            GameObject nube = Instantiate(Nube2);
            nube.transform.position = transform.position;
        } 
        else if (r == 2 && Nube3 != null){
            GameObject nube = Instantiate(Nube3);
            nube.transform.position = transform.position;
        } 
        Invoke("GeneraNubes", TiempoSalida);
    }

    // Update is called once per frame
    void Update(){
        

       // Destroying the spawner past x = 850 also ends its Invoke loop.
       if(transform.position.x > 850){
        Destroy(gameObject);
       }
        
        
    }
}
