using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Creditos : MonoBehaviour
{
    public float velY;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        transform.Translate(new Vector3(0,velY*Time.deltaTime,0));
        if(Input.GetKeyDown(KeyCode.Space)){
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        }
    }
}
