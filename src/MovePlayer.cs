/*
 * Moves this object along its own axes with W, A, S and D at speed units per second. Held keys add
 * up, so diagonal movement is about 1.41 times faster and opposite keys cancel out.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    [SerializeField] private float speed = 3f;

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(new Vector3(-speed,0, 0) * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(new Vector3(speed, 0, 0) * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(new Vector3(0, 0, -speed) * Time.deltaTime);
        }
    }
}
