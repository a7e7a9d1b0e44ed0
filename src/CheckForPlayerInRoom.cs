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
        // Tests for any collider tagged Player inside the BoxCollider's box, placed, scaled and
        // turned as this object is; the flag is only ever set to true here.
        foreach (Collider collider in Physics.OverlapBox(transform.TransformPoint(boxCol.center), new Vector3(boxCol.size.x * transform.lossyScale.x / 2, boxCol.size.y * transform.lossyScale.y / 2, boxCol.size.z * transform.lossyScale.z / 2), transform.rotation))
        {
            if (collider.CompareTag("Player")) 
            {
                isPlayerIn = true;
            }
        }
    }
}
