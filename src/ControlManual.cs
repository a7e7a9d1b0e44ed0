/*
 * Destroys its own game object on the first left mouse click.
 */
using UnityEngine;

public class ControlManual : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
        }
    }
}
