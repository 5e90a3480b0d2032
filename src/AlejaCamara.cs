/*
 * When a PlayerController enters this trigger, grows the orthographic size of the first Camera
 * found toward DistAlejado over about tiempoAlej seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlejaCamara : MonoBehaviour
{
    public float DistAlejado;
    public float tiempoAlej;
    Camera camera;

    float dif;
    float velAlej;
    // Start is called before the first frame update
    void Start()
    {
        camera = FindObjectOfType<Camera>();

        // The gap is fixed at Start, so growth is linear: from size 5 to 10 over 2 seconds, the
        // size grows 2.5 per second.
        dif = DistAlejado - camera.orthographicSize;

        velAlej = dif*Time.deltaTime/tiempoAlej;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.GetComponent<PlayerController>()){
            // Stopping the running coroutine first keeps repeated entries from running two growth
            // loops at once.
            StopAllCoroutines();
            StartCoroutine(MoveCamera());
        }
    }

    IEnumerator MoveCamera(){
        while(camera.orthographicSize<DistAlejado){
            velAlej = dif*Time.deltaTime/tiempoAlej;
            camera.orthographicSize+=velAlej;
            // The last step can take the size slightly past DistAlejado.
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
}
