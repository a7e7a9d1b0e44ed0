using UnityEngine;

public class CheckForPlayerInRoom : MonoBehaviour
{
    public bool isPlayerIn;

    private BoxCollider boxCol;

    void Start()
    {
        boxCol = GetComponent<BoxCollider>();
    }

    void Update()
    {
        // Tests for any collider tagged Player inside a box whose half extents are half the
        // BoxCollider size; the flag is only ever set to true here.
        foreach (Collider collider in Physics.OverlapBox(boxCol.center, new Vector3(boxCol.size.x / 2, boxCol.size.y / 2, boxCol.size.z / 2)))
        {
            if (collider.CompareTag("Player")) 
            {
                isPlayerIn = true;
            }
        }
    }
}
