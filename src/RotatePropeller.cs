/*
 * Spins this object about its own up axis at 500 degrees per second.
 */
using UnityEngine;

public class RotatePropeller : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * 500);
    }
}
