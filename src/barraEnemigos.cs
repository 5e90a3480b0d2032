/*
 * Draws an enemy health bar. Start captures the starting vida as the maximum, and updateVidas
 * shows barraGUI and scales its first child to vida/vidamax. DesactivaGUI hides the bar, and
 * Update cancels the enemy's horizontal mirroring on the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class barraEnemigos : MonoBehaviour
{
    private Enemigo enemigo;
    private float vidas;
    private float vidamax;

    public GameObject barraGUI;

    // Start is called before the first frame update
    void Start()
    {
        enemigo = gameObject.GetComponent<Enemigo>();
        vidas = enemigo.vida;
        // The maximum is whatever vida holds at Start.
        vidamax = vidas;
    }

    // Update is called once per frame
    void Update()
    {
        // A parent x scale of -1 gives the bar -1, which cancels the flip so the bar keeps one
        // orientation.
        barraGUI.transform.localScale = new Vector3(transform.localScale.x/Mathf.Abs(transform.localScale.x),1,1);
    }

    public void updateVidas()
    {
        vidas = enemigo.vida;
        barraGUI.SetActive(true);
        // Negative health is drawn as an empty bar.
        if(vidas>=0){
            // Position shifts by the amount the scale shrinks: 3 of 4 lives gives scale 0.75 at x
            // -0.25, and full health gives scale 1 at x 0.
            barraGUI.transform.GetChild(0).localScale = new Vector3(vidas/vidamax,1,1);
            barraGUI.transform.GetChild(0).localPosition = new Vector3(vidas/vidamax -1,0,0);
        }else{
            barraGUI.transform.GetChild(0).localScale = new Vector3(0,1,1);
            barraGUI.transform.GetChild(0).localPosition = new Vector3(-1,0,0);
        }
        
    }

    public void DesactivaGUI(){
        barraGUI.SetActive(false);
    }
}
