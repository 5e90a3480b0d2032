/*
 * Runs the boss scene's scripted dialogue. While Habla is true, displayText shows the current line
 * of the current set and advances after velDialogos seconds or on Space. At the end of a set it
 * sends the set's sigAccion as a message to this object, then moves to the next set. That action
 * may slide the object to a MoveToPlace target and resume talking, start Armeth's fight, enable
 * the player, or fade to black and load "Outro". Armeth sets Habla back to true when its health
 * runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogosArmeth : MonoBehaviour
{
    public Dialogos[] SetDialogos;
    public MoveTo[] MoveToPlace;
    int indice;
    int indiceMove;
    public int indiceSet;
    public int velDialogos;
    public GameObject Panel;
    public GameObject PapiSoul;
    public bool Habla;
    bool talk;
    bool move;
    public float tiempoFundido;

    Text text;
    Armeth Armeth;
    GameManager gm;

    public SpriteRenderer pantallaFundido;
    public GameObject Canvas;
    // Start is called before the first frame update
    void Start()
    {
        text = Panel.GetComponentInChildren<Text>();
        Armeth = FindObjectOfType<Armeth>();
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The panel image and text are visible exactly while Habla is true.
        Panel.GetComponent<Image>().enabled = text.enabled = Habla;
        displayText();

        if(move){
            // Each frame covers deltaTime/Time of the remaining x gap. CancelMove stops this after
            // Time seconds, by which point about 63% of the starting gap has been covered.
            transform.Translate(new Vector3(MoveToPlace[indiceMove].Target.position.x - transform.position.x, 0, 0)*Time.deltaTime/MoveToPlace[indiceMove].Time);
        }
    }

    public void nextSet(){
        indiceSet++;
        indice=0;
    }

    void nextText(){
        indice++;
        talk=false;
    }

    public void displayText(){
        if(Habla)
        {
            if(indiceSet<SetDialogos.Length && indice<SetDialogos[indiceSet].dial.Length){
                text.text = SetDialogos[indiceSet].dial[indice];
                if(Input.GetKeyDown(KeyCode.Space)){
                    // Cancelling the pending timed advance keeps Space from skipping two lines.
                    CancelInvoke();
                    nextText();
                }else if(!talk){
                    // talk ensures only one timed nextText is pending per line.
                    talk = true;
                    Invoke("nextText",velDialogos);
                }
            }else{
                // sigAccion names a method on this object, such as Mueve, Batalla, Batalla2,
                // EnablePlayer or Fundido. An empty name just logs, and the index still moves on
                // to the next set.
                if(indiceSet<SetDialogos.Length && SetDialogos[indiceSet].sigAccion!="")
                    SendMessage(SetDialogos[indiceSet].sigAccion);
                else{
                    Debug.Log("Adios");
                }
                
                nextSet();
            }
        }
    }
    void EnablePlayer(){
        Habla=false;
        FindObjectOfType<PlayerController>().enabled = true;
        
    }

    void Mueve(){
        Habla=false;
        move = true;
        // CancelMove resumes the dialogue and advances indiceMove, so each Mueve action uses the
        // next MoveToPlace entry.
        Invoke("CancelMove",MoveToPlace[indiceMove].Time);
    }
    void CancelMove(){
        move = false;
        indiceMove++;
        Habla = true;
    }

    void Batalla(){
        Habla = false;
        Armeth.enabled = true;
        Armeth.Empieza();
        EnablePlayer();
    }

    void Batalla2(){
        PapiSoul.GetComponent<SpriteRenderer>().enabled = false;
        EnablePlayer();
        Habla = false;
        // Sets up the final phase: 40 health on this object, a trigger collider, boss music at 1.5
        // pitch, and Armeth switched to faseFinal with its firing loop started.
        gameObject.GetComponent<Enemigo>().vida = 40;
        gameObject.GetComponent<Collider2D>().isTrigger = true;
        gm.musicBoss.pitch = 1.5f;
        Armeth.faseFinal = true;
        Armeth.enabled = true;
        Armeth.dispara();
    }

    void Fundido(){
        StartCoroutine(fundido());
    }

    IEnumerator fundido(){
        Canvas.SetActive(false);
        pantallaFundido.color = new Color(0,0,0,0);
        pantallaFundido.gameObject.SetActive(true);
        // Alpha rises by deltaTime/tiempoFundido each step, so with tiempoFundido 2 the screen
        // turns black in about 2 seconds before "Outro" loads.
        while(pantallaFundido.color.a<1){
            pantallaFundido.color += new Color(0,0,0,Time.deltaTime/tiempoFundido);
            yield return new WaitForSeconds(Time.deltaTime);
            Debug.Log(pantallaFundido.color.a);
        }

        Debug.Log("Hola");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Outro");
    yield return null;
    }

    [System.Serializable]
    public struct Dialogos{
        /// <summary>
        /// Lines shown in order; sigAccion is the method sent after the last one.
        /// </summary>
        public string[] dial;
        public string sigAccion;
    }

    [System.Serializable]
    public struct MoveTo{
        /// <summary>
        /// Target supplies only the x to move toward, and Time is how long the move runs.
        /// </summary>
        public Transform Target;
        public float Time;
    }
}
