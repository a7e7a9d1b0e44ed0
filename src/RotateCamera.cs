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
        // Pitch keeps accumulating from the mouse even past the limit; the rotation is only
        // applied while it stays inside -80 to 80 degrees.
        yaw += hSpeed * Input.GetAxis("Mouse X");
        pitch -= vSpeed * Input.GetAxis("Mouse Y");

        if(pitch > -80 && pitch < 80)
        {
            transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
        }

        // Escape frees and shows the cursor. The next left click locks it again, and the flag
        // keeps the two from undoing each other in the same frame.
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
