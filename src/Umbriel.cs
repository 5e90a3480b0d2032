/*
 * Drives the Umbriel dialogue. Enabling the component sets habla, and after that each frame asks
 * GameManager to advance the dialogue. GameManager disables this component when the lines run out,
 * which stops Update.
 */
using UnityEngine;

public class Umbriel : MonoBehaviour
{
    GameManager gm;
    public Animator anim;
    bool habla;
    private void Awake() {
        gm = FindObjectOfType<GameManager>().GetComponent<GameManager>();
    }
    private void Update() {
        if(habla){
            gm.dialogUmbriel();
        }
    }
    private void OnEnable() {
        habla = true;
    }

    void desaparece(){
        SpriteRenderer render = this.gameObject.GetComponent<SpriteRenderer>();

        render.enabled = false;
    }
}
