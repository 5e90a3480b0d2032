/*
 * Drifts a cloud by VelX/100 units along x each frame and destroys it TiempoDestruccion seconds
 * after its first frame.
 */
using UnityEngine;

public class MovimientoNube : MonoBehaviour
{
    public float TiempoDestruccion = 10;
    public float VelX = -1;
    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(VelX/100, 0, 0));
        // A new call is queued every frame, and the first one queued removes the cloud.
        Invoke("DestruyeNube", TiempoDestruccion);
        
    }
    private void DestruyeNube(){
        Destroy(gameObject);
    }
}
