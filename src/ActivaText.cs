/*
 * Fades the attached Text in to opaque black and back out, tiempoDeDuracion seconds each way, then
 * either hides itself and activates textoAActivar or calls cambio on the scene's SceneManager
 * component. Pressing Space calls cambio at any moment. Update chooses the fade direction from
 * transparente, and the fade methods flip that flag and handle the end of the fade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ActivaText : MonoBehaviour
{

    public float tiempoDeDuracion;
    public GameObject textoAActivar;
    public Text textoActual;
    /// <summary>
    /// Opacity applied to the text every frame, moving between 0 and 1.
    /// </summary>
    private float alfa;
    private bool transparente;
    private SceneManager sc;
    // Start is called before the first frame update
    void Start()
    {
        alfa = 0;
        transparente = true;
        textoActual = gameObject.GetComponent<Text>();
        sc = FindObjectOfType<SceneManager>();
    }

    // Update is called once per frame
    void Update()
    {


        if(transparente){
            activaText();
        }else{
            desactivaText();
        }
        textoActual.color = new Color(0,0,0,alfa);


        if(Input.GetKeyDown(KeyCode.Space)){
            sc.cambio();
        }
        
    }

    public void activaText(){
        if(alfa<1){
            // The step is 1/tiempoDeDuracion per second, so with tiempoDeDuracion 2 alfa rises 0.5
            // per second and the fade in takes about 2 seconds.
            alfa += 1f/tiempoDeDuracion*Time.deltaTime;
        }
        // Once alfa reaches 1 the flag turns false and Update switches to fading out.
        transparente = alfa<1;
    }

    public void desactivaText(){
        if(alfa>0){
            alfa -= 1f/tiempoDeDuracion*Time.deltaTime;
        }
        // When a following text exists, control passes to it; otherwise the fade-out ends by
        // calling cambio.
        if(textoAActivar!=null){
            if(alfa<=0) {
                gameObject.SetActive(false);
                textoAActivar.SetActive(true);
            }
        }
        else{
            if(alfa<=0){
            sc.cambio();
            }
        }
    }
    
}
