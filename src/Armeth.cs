/*
 * Boss with two phases, both driven by Invoke timers. In phase one, compruebaDist measures the
 * horizontal gap to the player and picks melee or ranged. Fase1 then acts once and schedules
 * compruebaDist again one second later. When faseFinal is set, for example by
 * DialogosArmeth.Batalla2, the two hands fire on repeating timers offset by half of velDisp, and
 * the boss glides toward locations re-picked every velFinal seconds. When Enemigo.vida runs out,
 * it sets DialogosArmeth.Habla so the dialogue resumes, and disables this component in phase one
 * or destroys it in the final phase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Armeth : MonoBehaviour
{
    public int daño;
    public Transform player;
    public Transform atkPoint1;
    public Transform atkPoint2;
    public Transform atkPoint3;
    public Transform atkPoint4;

    public Transform[] locations;

    Transform currentPos;
    Transform nextPos;

    Vector3 dirVector;

    public float distAtk;
    public float velX;
    public float velFinal;
    public float velDisp;

    public bool faseFinal;

    bool atkMl;
    bool move;
    bool atk;
    bool fase2;

    public GameObject mano2;

    Enemigo enem;
    float dir;

    DisparoInteligente disp;
    DisparoInteligente disp2;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        disp = gameObject.GetComponentInChildren<DisparoInteligente>();
        disp2 = mano2.GetComponent<DisparoInteligente>();
        compruebaDist();
        
        // currentPos refers to the boss's own Transform, so in Fase2 dirVector always runs from
        // where the boss is now to nextPos.
        currentPos = transform;
        nextPos = locations[Random.Range(0,locations.Length)];

        dirVector = nextPos.position- currentPos.position;

        
        // nextPost reschedules itself from Start onward, so a target is picked every velFinal
        // seconds even during phase one.
        nextPost();
        enem = gameObject.GetComponent<Enemigo>();
        anim = gameObject.GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetBool("Empieza", true);
        // In phase one the component is only disabled, which leaves the object in place for
        // DialogosArmeth to enable it again for the final phase.
        if(enem.vida<=0 && !faseFinal){
            gameObject.GetComponent<DialogosArmeth>().Habla = true;
            enabled = false;
        } 
        if(enem.vida<=0 && faseFinal){
            gameObject.GetComponent<DialogosArmeth>().Habla = true;
            Destroy(this);
        }
        
        // setDir returns the sign of the player's x offset (+1 or -1), which mirrors the sprite to
        // face the player.
        transform.localScale = new Vector3(setDir(),1,1);
        if(!faseFinal){
            Fase1();
        }else{
            if(!fase2){
                // dispara is started only if it isn't already scheduled. dispara2 starts half a
                // period later so the hands alternate, and fase2 makes this setup run once.
                if(!IsInvoking("dispara"))
                    dispara();
                Invoke("dispara2", velDisp/2);
                fase2=true;
            }
            Fase2();
        }
    
        anim.SetBool("Fasefinal",faseFinal);
    }

    void compruebaDist(){
        float dif = Mathf.Abs(transform.position.x-player.transform.position.x);
        // Melee is chosen when the player is closer than distAtk on x; otherwise Fase1 fires a
        // shot.
        atkMl = dif<distAtk;
        dir = setDir();
        atk = true;
        // The boss walks only when the gap is over 2 units. stop ends the walk after
        // 2*dif/(3*velX) seconds, which covers about two thirds of the gap. For example, dif 6 and
        // velX 3 give 1.33 s and 4 units walked.
        if(dif>2){
            move = true;
        }

        Invoke("stop", 2*dif/(3*velX));
    }

    void meleeAtk(){
        // The segment from point 1 to 2 is checked first. The second segment deals damage only
        // when the first doesn't hit the player, so damage is applied at most once per call.
        RaycastHit2D atk1 = Physics2D.Linecast(atkPoint1.position,atkPoint2.position);
        RaycastHit2D atk2 = Physics2D.Linecast(atkPoint3.position,atkPoint4.position);

        Debug.DrawLine(atkPoint1.position,atkPoint2.position,Color.green, 1);
        Debug.DrawLine(atkPoint3.position,atkPoint4.position,Color.green, 1);

        if(atk1 && atk1.collider.gameObject.GetComponent<PlayerController>()){
            PlayerController p = atk1.collider.gameObject.GetComponent<PlayerController>();
            p.vidas -=daño;
            p.Dañado();
        }else if(atk2 && atk2.collider.gameObject.GetComponent<PlayerController>()){
            PlayerController p = atk2.collider.gameObject.GetComponent<PlayerController>();
            p.vidas -=daño;
            p.Dañado();
        }
    }

    void mueve(){
        transform.Translate(new Vector3(dir*velX*Time.deltaTime,0,0));
    }

    void mueveDir(){
        // normalized times magnitude equals dirVector, so each frame moves 2*deltaTime of the
        // remaining gap. The boss slows as it nears the target; at 60 fps that is about 3.3% of
        // the gap per frame.
        transform.Translate(dirVector.normalized* dirVector.magnitude *Time.deltaTime*2);
    }

    void stop(){
        move=false;
    }

    float setDir(){
        return (player.position.x-transform.position.x)/Mathf.Abs(player.position.x-transform.position.x);
    }

    void Fase1(){
        if(atkMl){
            if(move){
                mueve();
            }else{
                if(atk){
                    // The hit itself is the line cast in Enemigo.Daño. Clearing atk blocks further
                    // attacks until compruebaDist sets it again one second later.
                    Debug.Log("Ataca");
                    gameObject.GetComponent<Enemigo>().Daño();
                    Invoke("compruebaDist", 1f);
                    atk=false;
                }
            }
        }else{
            if(atk){
                disp.Dispara();
                Invoke("compruebaDist", 1f); //Decide la siguiente atk
                atk=false;
            } 
        }
    }

    void Fase2(){
        dirVector = nextPos.position- currentPos.position;
        mueveDir();
    }

    void nextPost(){
        // Picks again while the choice equals currentPos, unless there is only one location to
        // pick from.
        do {
            nextPos = locations[Random.Range(0,locations.Length)];
        }while(locations.Length>1 && nextPos == currentPos);
        Invoke("nextPost", velFinal);
    }

    public void dispara(){
        disp.Dispara();
        // Reschedules itself every velDisp seconds; dispara2 follows the same pattern for the
        // second hand.
        Invoke("dispara",velDisp);
    }

    public void dispara2(){
        disp2.Dispara();
        Invoke("dispara2",velDisp);
    }

    public void Empieza(){
    }
}
