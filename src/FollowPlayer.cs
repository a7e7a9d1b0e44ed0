/*
 * Each frame, places this object 1.5 units above the player's position.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;

    void Start()
    {
        
    }

    void Update()
    {
        transform.position = player.transform.position + new Vector3(0, 1.5f, 0);
    }
}
