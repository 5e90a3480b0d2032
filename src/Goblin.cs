/*
 * Patrolling goblin that walks between the LimiteIzquierda and LimiteDerecha markers and charges
 * when it sees the player. Each frame while Enemigo.vida is above 0, three forward rays set rayo
 * if any first hit has a PlayerController, and a shorter backward ray turns it around. Without
 * sight it turns at the limits. When it sees the player it runs at double speed and may pass a
 * limit. That limit is then switched off and its flag cleared, so once sight is lost it walks back
 * inside. With no health left it plays "Muerte", and Destroy spawns the drop and removes the
 * parent object.
 */
using UnityEngine;


public class Goblin : MonoBehaviour
{
    public float VelX;
    public float TiempoRecorrido;
    public float DistanciaDeVision;
    public Transform Raycast;
    public Transform Jugador;
    public Transform BackRaycast;
    float Sentido= -1;
    public int vida=3;
    public GameObject LimiteDerecha;
    public GameObject LimiteIzquierda;
    RaycastHit2D ray;
    RaycastHit2D ray2;
    RaycastHit2D ray3;
    bool rayo;
   

    /// <summary>
    /// True means the normal turn-around at that limit applies; cleared after the goblin chases
    /// past the limit.
    /// </summary>
    bool LimIz=true;
    bool LimDer=true;

    public bool vivo=true;
    public float AnguloCono=2;

    Animator anim;

    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        LimiteDerecha.SetActive(true);
        LimiteIzquierda.SetActive(true);
        // rayo is false at Start, so Sentido flips from -1 to 1 and the goblin starts facing
        // right.
        CambiaSentido();
        anim = gameObject.GetComponent<Animator>();
        LimDer=true;
        LimIz=true;
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.GetComponent<Enemigo>().vida>0){
            anim.SetBool("Ataque", false);

            if(BackRaycast){
                // Only the Player layer is checked, over half the vision range, behind the goblin.
                RaycastHit2D rayback = Physics2D.Raycast(BackRaycast.position, new Vector2(-Sentido,0), DistanciaDeVision/2, 1<< LayerMask.NameToLayer("Player"));
                if(rayback){
                    CambiaSentido();
                }

            }else{
                Debug.LogWarning("Falta el raycast hacia detras");
            }
            // No layer mask is used, so any collider in front blocks the view.
            ray = Physics2D.Raycast(Raycast.position, new Vector2(Sentido,0), DistanciaDeVision);
            Debug.DrawRay(Raycast.position,new Vector3(Sentido*DistanciaDeVision,0, 0),Color.red);
            // Raycast normalizes the direction, so AnguloCono sets the cone angle. With range 5
            // and AnguloCono 2 the side rays point about 21.8° up and down.
            ray2 = Physics2D.Raycast(Raycast.position, new Vector2(Sentido*DistanciaDeVision,AnguloCono), DistanciaDeVision);
            Debug.DrawRay(Raycast.position,new Vector2(Sentido*DistanciaDeVision,AnguloCono),Color.red);
            ray3 = Physics2D.Raycast(Raycast.position, new Vector2(Sentido*DistanciaDeVision,-AnguloCono), DistanciaDeVision);
            Debug.DrawRay(Raycast.position,new Vector2(Sentido*DistanciaDeVision,-AnguloCono),Color.red);
            // && binds tighter than ||, so each null check pairs with its own ray's component
            // check.
            rayo = ray.collider!=null && ray.collider.gameObject.GetComponent<PlayerController>() || ray2.collider!=null && ray2.collider.gameObject.GetComponent<PlayerController>() || ray3.collider!=null && ray3.collider.gameObject.GetComponent<PlayerController>();
            
            // Normal patrol turn at the right limit. It also re-enables the left marker in case a
            // chase switched it off.
            if(transform.position.x >= LimiteDerecha.transform.position.x && !rayo && LimDer)
            {   CambiaSentido();
                LimiteIzquierda.SetActive(true);
            }
        
             if(transform.position.x <= LimiteIzquierda.transform.position.x && !rayo &&LimIz)
            {   
                CambiaSentido();   
                LimiteDerecha.SetActive(true);
            }
        
            // Back from a chase past the left limit, it faces right and steps inward. Mueve below
            // also runs, so this frame moves 2×VelX.
            if(transform.position.x <= LimiteIzquierda.transform.position.x && !rayo && !LimIz)
            {   
                
                Sentido=1;
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);     
                transform.Translate(new Vector3(VelX*Sentido*Time.deltaTime,0,0));
            }
            if(transform.position.x >= LimiteDerecha.transform.position.x && !rayo && !LimDer)
            {
                Sentido=-1;
                transform.localScale = new Vector3((Mathf.Abs(transform.localScale.x))*-1,transform.localScale.y,transform.localScale.z);
                transform.Translate(new Vector3(VelX*Sentido*Time.deltaTime,0,0));
                
            }

            // Seeing the player beyond the left limit turns off normal turning there, so the chase
            // can continue outward.
            if(transform.position.x <= LimiteIzquierda.transform.position.x && rayo){
                LimiteIzquierda.SetActive(false);
                LimiteDerecha.SetActive(true);
                LimDer = true;
                LimIz=false;
            }

            if(transform.position.x >= LimiteDerecha.transform.position.x && rayo){
                LimiteDerecha.SetActive(false);
                LimiteIzquierda.SetActive(true);
                LimIz = true;
                LimDer=false;
            }
        
            if(!rayo){
                Mueve();
            }
            else if(rayo)
            {
                // Charges at twice the patrol speed in the current facing.
                transform.Translate(new Vector3(2*VelX*Sentido*Time.deltaTime,0,0));
                anim.SetBool("Ataque", true);
            }
        }else{
            anim.SetBool("Muerte",true);
        }

    }

    void Mueve()
    {
            transform.Translate(new Vector3(VelX*Sentido*Time.deltaTime,0,0));
    }

    void CambiaSentido()
    {   
        // Only the flip depends on rayo; the scale sign is always set to match Sentido.
        if(!rayo)
        Sentido=-Sentido;
            if(Sentido==1)
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);    
            }
            else 
            {
                transform.localScale = new Vector3((Mathf.Abs(transform.localScale.x))*-1,transform.localScale.y,transform.localScale.z);
            }
           
    }

    /// <summary>
    /// This parameterless Destroy hides the inherited name, so the call below still resolves to
    /// Object.Destroy. The drop is spawned every time, and the whole parent object is removed.
    /// </summary>
    public void Destroy(){
        Enemigo enem = gameObject.GetComponent<Enemigo>();
        enem.drop.transform.position = transform.position;
        Instantiate(enem.drop);
        Destroy(transform.parent.gameObject);
        
    }

    public void suena(){
        // The catch logs a warning when the sound reference is missing, such as a null
        // gm.goblinMuerte.
        try{
        if(gameObject.GetComponent<Goblin>()){
            if(gm.goblinMuerte.GetComponent<AudioSource>()!=null){
                gm.goblinMuerte.Play();
            }
        }
        }catch {
            Debug.LogWarning("Error, tienes que poner el audio, cavazanjas");
        }
    }
}
