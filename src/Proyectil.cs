using UnityEngine;

public class Proyectil : MonoBehaviour
{
    public float VelX;
    public float VelY;
    public float lifeT;
    public int Daño;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Muere",lifeT);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(transform.right.x*VelX,transform.right.y*VelY,0)*Time.deltaTime;
    }

    void Muere(){
        Destroy(gameObject);
    }
}
