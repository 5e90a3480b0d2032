/*
 * Moves the camera each frame to the player's x and to offset above the player's y. When the
 * player is at -11.5 or lower, the camera's y is held at -11.5 plus offset instead.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform Player;
    public float offset;
    // Update is called once per frame
    void Update()
    {
        if(Player.transform.position.y <= -11.5f){
            transform.position = new Vector3(Player.position.x, -11.5f + offset, transform.position.z);
        }else{
            // Only this branch forces z to -51; the branch above keeps the current z.
            transform.position = new Vector3(Player.position.x, Player.position.y + offset, -51f);
        }
        
    }
}
