/*
 * Turns the camera with mouse motion, adding to yaw without limit and to pitch within bounds, and
 * locks and hides the cursor at start. Escape frees the cursor, and a later left click locks it
 * again; cursorInWindow keeps track of which state is current.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public float vSpeed = 2f;
    public float hSpeed = 2f;

    float yaw;
    float pitch;

    bool cursorInWindow = true;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Update()
    {
        // A pitch step is only applied while the pitch stays inside -80 to 80 degrees; the turn
        // always is.
        yaw += hSpeed * Input.GetAxis("Mouse X");
        float nextPitch = pitch - vSpeed * Input.GetAxis("Mouse Y");

        // Example: with pitch at 79 and a step of 2, nextPitch is 81, so pitch stays at 79 instead
        // of being clamped to 80.
        if(nextPitch > -80 && nextPitch < 80)
        {
            pitch = nextPitch;
        }
        transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);

        if (Input.GetKeyDown(KeyCode.Escape) && cursorInWindow)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            cursorInWindow = false;
        }
        
        if (Input.GetMouseButtonDown(0) && cursorInWindow == false)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            cursorInWindow = true;
        }
    }
}
