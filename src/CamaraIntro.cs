using UnityEngine;

public class CamaraIntro : MonoBehaviour
{
    public float velx;
    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(velx,0,0)*Time.deltaTime;
    }
}
