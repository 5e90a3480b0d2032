/*
 * Bobs the object up and down by a small sine-based step added each frame.
 */
using UnityEngine;

public class MovimientoGema : MonoBehaviour
{
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.005f * Mathf.Sin(Time.time * 2), transform.position.z);
    }
}
