/*
 * Makes an assistant object face the player, stay at a height of 2.6 and follow. Beyond 10 units
 * it jumps to a point 5.5 units along negative x from the player. Between 5 and 10 units it flies
 * forward, which is toward the player after LookAt, and closer than that it stops. The first left
 * click sets a starting video file from the streaming assets folder. Entering a trigger with one
 * of the listed tags then replaces the video URL with that tag's file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Video;

public class MoveAssistant : MonoBehaviour
{
    public GameObject playerHandle;

    private Rigidbody rb;

    public VideoPlayer my_video;

    public GameObject my_display;

    private bool started = false;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Clears the URL so no clip is set before the first click below assigns one.
        my_video.url = null;
    }

    void Update()
    {
        transform.LookAt(playerHandle.transform);

        // Example: at 12 units the assistant is placed beside the player, at 7 units it moves at
        // 7.5 units per second, and at 3 units its velocity is zeroed.
        if (Vector3.Distance(transform.position, playerHandle.transform.position) > 10f)
        {
            transform.position = playerHandle.transform.position;
            transform.position = new Vector3(transform.position.x - 5.5f, 2.6f, transform.position.z);
        }
        else if (Vector3.Distance(transform.position, playerHandle.transform.position) > 5f)
        {
            rb.velocity = transform.TransformDirection(Vector3.forward) * 7.5f;
        }
        else
        {
            rb.velocity = Vector3.zero;
        }

        // The height is forced to 2.6 after every branch, so any vertical part of the forward
        // velocity never carries over between frames.
        transform.position = new Vector3(transform.position.x, 2.6f, transform.position.z);
        if (Input.GetMouseButtonDown(0) && !started)
        {
            my_video.playOnAwake = true;
            my_video.url = Path.Combine(Application.streamingAssetsPath, "okolice_szkoly.mp4");
            started = true;
        }

    }

    /// <summary>
    /// Each tag is checked on its own; a collider with none of these tags leaves the current URL
    /// unchanged.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Generic Classroom"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "zajecia_dod.mp4");
        }
        if (col.CompareTag("Language Classroom"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "podzialy.mp4");
        }
        if (col.CompareTag("IT Classroom"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "sale.mp4");
        }
        if (col.CompareTag("KorytarzPJ"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "okolice_szkoly.mp4");
        }
        if (col.CompareTag("KorytarzPD"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "korytarze_przemieszczanie.mp4");
        }
        if (col.CompareTag("KorytarzCaly"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "korytarze.mp4");
        }
        if (col.CompareTag("KorytarzT"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "elektroniczna_legitymacja.mp4");
        }
        if (col.CompareTag("Biblioteka"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "biblioteka.mp4");
        }
        if (col.CompareTag("Sekretariat"))
        {
            my_video.url = Path.Combine(Application.streamingAssetsPath, "kadra.mp4");
        }
    }
}
