/*
 * Runs the level's HUD, dialogues, pause menu and music. Start caches the player, counts objects
 * tagged coleccionable for the collectible total, opens the tutorial dialogue and starts the music
 * for nivel 1 or 2. Each frame, Update refreshes the collectible, life and mana icons, the enemy
 * health bars and Umbriel's animator flag. It also toggles pause on Escape, loads the Menu scene
 * on M while time is stopped, and keeps stepping the tutorial until its lines run out. Both
 * dialogues share the marcodialog frame and the dialogos text, and both freeze the player while
 * shown.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;



public class GameManager : MonoBehaviour
{   
    public GameObject [] FuegosMana;

    //Vidas
    public GameObject[] Vidas;
    //Dialogos
    public string[] dialogosUmbri;
    public string[] dialogosTuto;
    Umbriel umbri;
    bool vete;
    PlayerController player;
    PlayerController Mana;
    barraEnemigos barra;
    public Text dialogos;
    /// <summary>
    /// control and controlTuto hold the index of the next line in dialogosUmbri and dialogosTuto.
    /// mana is copied from player.Mana each frame.
    /// </summary>
    int control =0 ,
        controlTuto =0,
        mana;

    public AudioSource MusicaFondo;
    public AudioSource MusicaFondo2;
    public AudioSource bublinMuerte;
    public AudioSource cephaMuerte;
    public AudioSource goblinMuerte;
    public AudioSource shadowScream;
    public AudioSource shadowsDaño;
    public AudioSource checkpointSound;
    public AudioSource musicBoss;
    public AudioSource dañoboss;

    public Image marcodialog;
    
    //coleccionables
    public Text coleccionablesCuenta;
    public Text coleccionablesMax;
    GameObject[] coleccionables;
    public int colecCuenta;
    int colecMax;
    
    //Menu Pausa
    bool escape;
    public Image pausaImg;
    public Text pausaText, escapeText;

    //NIVEL 1
    public GameObject shadows;
    GameObject[] tentaculos;
    bool tuto = true;

    public int nivel = 1;


    
        void Start()
    {
        Time.timeScale = 1;
        // Has to be set before tutorial() below and before Update, since both dereference player.
        player = FindObjectOfType<PlayerController>().GetComponent<PlayerController>();

        MusicaFondo = MusicaFondo.GetComponent<AudioSource>();

        marcodialog.enabled = false;
        dialogos.enabled = false;
        coleccionables = GameObject.FindGameObjectsWithTag("coleccionable");
        // The total is fixed here, so collectibles that appear later are not counted in colecMax.
        colecMax = coleccionables.Length;
        coleccionablesMax.text = "" + colecMax;

        tutorial();

        // These are stored once; UpdateEvents destroys them after shadows is gone.
        tentaculos = GameObject.FindGameObjectsWithTag("TentaculoEspecial");
        umbri = FindObjectOfType<Umbriel>();
        
        // Only levels 1 and 2 start music; any other nivel stays silent.
        if(nivel == 1){
            if(MusicaFondo.GetComponent<AudioSource>()){
            MusicaFondo.Play();
            }
        }else if (nivel == 2){
            if(MusicaFondo2.GetComponent<AudioSource>()){
            MusicaFondo2.Play();
            }
        }
    }

    
    void Update()
    {   
        
        UpdateEvents();
        UpdateMana();
        updateAnim();

        if(Input.GetKeyDown(KeyCode.Escape)){
            escape = !escape;
            MenuPausa();
        }

        // M loads the menu only while time is stopped, which is the state MenuPausa sets when
        // pausing.
        if(Time.timeScale == 0){
            if(Input.GetKeyDown(KeyCode.M)){
                UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
            }
        }

        if(tuto){
            tutorial();
        }

    }
    public void UpdateEvents(){

        coleccionablesCuenta.text = "" + colecCuenta;

        for(int v = 0; v < Vidas.Length; v++){
            // Icon v is shown only when vidas > v. With 3 lives, icons 0 to 2 show and any others
            // hide.
            Vidas[v].SetActive(player.vidas > v);
        }

        // Every enemy bar is first switched off through DesactivaGUI. Then only enemies within 15
        // units of the player get updateVidas.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(player.transform.position,15f);

       Enemigo[] enemigosEscena = FindObjectsOfType<Enemigo>();

       foreach (Enemigo enemigo in enemigosEscena)
       {
            if(enemigo.gameObject.GetComponent<barraEnemigos>()){
                enemigo.gameObject.GetComponent<barraEnemigos>().DesactivaGUI();
            }
       }
       int i = 0;
       
       bool enemigoCerca = false;

       for(;i< colliders.Length;++i){
        GameObject enem = colliders[i].gameObject;
        if(enem.GetComponent<Enemigo>()){
          enemigoCerca = true;
            if(enem.GetComponent<barraEnemigos>()){
                barra = enem.GetComponent<barraEnemigos>();
                barra.updateVidas();
            }
        }
        
       }

         // Unity's == reports a destroyed object as null, so once shadows is destroyed the special
         // tentacles are destroyed too.
         if(shadows == null){
            for(int j = 0; j < tentaculos.Length; j++){
                Destroy(tentaculos[j]);
            }
       }

    }

    /// <summary>
    /// Called each frame while Umbriel talks. It zeroes horizontal velocity but keeps vertical
    /// velocity so the player can still fall, shows dialogosUmbri[control] and advances on Space.
    /// Past the last line it hides the frame, sets vete for the animator, disables Umbriel, which
    /// ends these calls, and gives control back to the player.
    /// </summary>
    public void dialogUmbriel(){
        
        marcodialog.enabled = true;
        dialogos.enabled = true;
        player.enabled = false;
        player.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0f,player.gameObject.GetComponent<Rigidbody2D>().velocity.y,0f);
        player.anim.SetBool("Corre",false);
        player.anim.SetBool("Salta", false);
        if(control < dialogosUmbri.Length){
            // The music drops to half volume while lines remain and returns to full in the else
            // branch.
            MusicaFondo.volume = 0.5f;
            dialogos.text = dialogosUmbri[control];
            if(Input.GetKeyDown(KeyCode.Space)){
               control++; 
            }
            
        }
        else{
            marcodialog.enabled = false;
            vete = true;
            dialogos.enabled = false;
            umbri.enabled = false;
            player.enabled = true;
            MusicaFondo.volume = 1f;
        }
    }
   /// <summary>
   /// Follows the same pattern as dialogUmbriel for dialogosTuto. Reaching the end clears tuto, so
   /// Update stops calling it. With an empty array, the first call closes the dialogue at once.
   /// </summary>
   public void tutorial(){
        marcodialog.enabled = true;
        dialogos.enabled = true;
        player.enabled = false;
        player.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0f,player.gameObject.GetComponent<Rigidbody2D>().velocity.y,0f);
        player.anim.SetBool("Corre",false);
        player.anim.SetBool("Salta", false);
        if(controlTuto < dialogosTuto.Length){
            dialogos.text = dialogosTuto[controlTuto];
            if(Input.GetKeyDown(KeyCode.Space)){
               controlTuto++; 
            }
            
        }
        else{
            marcodialog.enabled = false;
            dialogos.enabled = false;
            player.enabled = true;
            tuto = false;
        }
    }
    //fireball

    public void UpdateMana(){

        mana = player.Mana;
        for(int i = 0; i < FuegosMana.Length; i++){
            // Mana icon i is shown only when mana > i. For example, mana 2 lights icons 0 and 1.
            FuegosMana[i].SetActive(mana>i);
        }

    }
    
    void updateAnim(){
        // If umbri was not found, the exception is caught, a warning is logged and vete is set to
        // true.
        try{
        umbri.anim.SetBool("Vete", vete);
        }catch{
            Debug.LogWarning("Halgo Ba mal");
            vete = true;
        }
    }

    /// <summary>
    /// Stops whichever track Start played for this nivel.
    /// </summary>
    public void paraMusica(){
        if(nivel == 1){
            MusicaFondo.Stop();
        }else if (nivel == 2){
            MusicaFondo2.Stop();
        }
    }
    
    /// <summary>
    /// Update has already flipped escape. True freezes time and the player and shows the pause UI;
    /// false restores them. Only MusicaFondo's volume changes, even on level 2.
    /// </summary>
    private void MenuPausa(){
        if(escape){
            player.enabled = false;
            Time.timeScale = 0;
            pausaImg.enabled = true;
            pausaText.enabled = true;
            escapeText.enabled = true;
            MusicaFondo.volume = 0.5f;
        }else{
            player.enabled = true;
            Time.timeScale = 1;
            pausaImg.enabled = false;
            pausaText.enabled = false;
            escapeText.enabled = false;
            MusicaFondo.volume = 1;
        }
    }
}
