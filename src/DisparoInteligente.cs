/*
 * Fires a copy of shot aimed from this object at target. The prefab's own transform is rotated and
 * positioned first, so the instantiated copy inherits both. Its sprite is flipped vertically when
 * aiming left.
 */
using UnityEngine;

public class DisparoInteligente : MonoBehaviour
{
    public GameObject shot;
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Dispara(){
        Debug.DrawLine(transform.position, target.transform.position, Color.cyan, 2);
        shot.transform.rotation = Quaternion.Euler(0,0,otroSetAngle());
        shot.transform.position = transform.position;
        Instantiate(shot);
    }

    float otroSetAngle(){
        float difX = target.transform.position.x - transform.position.x;
        float difY = target.transform.position.y - transform.position.y;

        // The angle comes from Atan2 of the offset, in degrees from -180 to 180.
        float angle = Mathf.Atan2(difY,difX);

        angle *= Mathf.Rad2Deg;

        // A target up and to the left, offset (-1, 1), gives 135°, so the sprite is flipped to
        // keep it upright.
        if(angle>90f || angle<-90f){
           shot.GetComponent<SpriteRenderer>().flipY = true;
        }else{
           shot.GetComponent<SpriteRenderer>().flipY = false;
        }

        return angle;
    }
}
