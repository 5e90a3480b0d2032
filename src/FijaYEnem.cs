using UnityEngine;

public class FijaYEnem : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }
}
