/*
 * Turns this object about the vertical axis with horizontal mouse motion, using the horizontal
 * speed copied from the Main Camera's RotateCamera.
 */
using UnityEngine;

public class RotatePlayer : MonoBehaviour
{
    public float hSpeed = 2f;

    float yaw;

    void Start()
    {
        hSpeed = GameObject.Find("Main Camera").GetComponent<RotateCamera>().hSpeed;
    }

    void Update()
    {
        yaw += hSpeed * Input.GetAxis("Mouse X");
        transform.eulerAngles = new Vector3(0, yaw, 0.0f);
    }
}
