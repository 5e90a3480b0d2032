/*
 * Moves a projectile along x at VelX times dir units per second and destroys it after LifeT
 * seconds.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{   
    public float VelX;
    public float LifeT;
    public float dir;

    void Start()
    {
        Invoke("Muere", LifeT);
    }

    
    void Update()
    {
        transform.Translate(new Vector3(VelX * dir *Time.deltaTime ,0 ,0));
    }

    void Muere(){
        Destroy(gameObject);
    }
}
