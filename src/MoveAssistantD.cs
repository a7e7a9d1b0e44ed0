/*
 * Makes an assistant face the player, hold a height of 2.6 and follow. It teleports beside the
 * player beyond 10 units, flies forward at 7.5 units per second between 5 and 10 units, and stops
 * when closer. The video URL starts at a fixed file. While the assistant stays inside a trigger
 * with a known tag, the player is stopped, switched to that tag's file and restarted. Comparing
 * against the current URL makes each switch happen once per new file rather than on every physics
 * step.
 */
using UnityEngine;
using UnityEngine.Video;
using System.IO;

public class MoveAssistantD : MonoBehaviour
{
    public GameObject playerHandle;

    private Rigidbody rb;

    public GameObject room;

    public VideoPlayer my_video;

    public VideoClip clip1;
    public VideoClip clip2;
    public VideoClip clip3;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // This URL is in place before any trigger contact, so it is the first file set on the
        // player.
        my_video.url = Path.Combine(Application.streamingAssetsPath, "difficulties.mp4");
        Resources.Load(Path.Combine(Application.streamingAssetsPath, "okolice_szkoly.mp4"));
        Resources.Load(Path.Combine(Application.streamingAssetsPath, "zajecia_dod.mp4"));
    }

    void Update()
    {
        transform.LookAt(playerHandle.transform);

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

        transform.position = new Vector3(transform.position.x, 2.6f, transform.position.z);
    }

    /// <summary>
    /// Runs on every physics step while contact lasts. Checking the URL first means Stop, swap and
    /// Play happen only on the first step inside a newly tagged zone, so playback is not restarted
    /// over and over.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        // Example: inside a Generic Classroom trigger while the URL is already mem1.mp4, the check
        // fails and playback continues untouched.
        if (col.CompareTag("Generic Classroom") && my_video.url != Path.Combine(Application.streamingAssetsPath, "mem1.mp4"))
        {
            my_video.Stop();
            my_video.url = Path.Combine(Application.streamingAssetsPath, "mem1.mp4");
            my_video.Play();
        }
        if (col.CompareTag("Language Classroom") && my_video.url != Path.Combine(Application.streamingAssetsPath, "mem2.mp4"))
        {
            my_video.Stop();
            my_video.url = Path.Combine(Application.streamingAssetsPath, "mem2.mp4");
            my_video.Play();
        }
        if (col.CompareTag("IT Classroom") && my_video.url != Path.Combine(Application.streamingAssetsPath, "mem3.mp4"))
        {
            my_video.Stop();
            my_video.url = Path.Combine(Application.streamingAssetsPath, "mem3.mp4");
            my_video.Play();
        }
        if (col.CompareTag("KorytarzPJ") && my_video.url != Path.Combine(Application.streamingAssetsPath, "korytarze_przemieszczanie.mp4"))
        {
            my_video.Stop();
            my_video.url = Path.Combine(Application.streamingAssetsPath, "korytarze_przemieszczanie.mp4");
            my_video.Play();
        }
        if (col.CompareTag("KorytarzPD") && my_video.url != Path.Combine(Application.streamingAssetsPath, "okolice_szkoly.mp4"))
        {
            my_video.Stop();
            my_video.url = Path.Combine(Application.streamingAssetsPath, "okolice_szkoly.mp4");
            my_video.Play();
        }
        if (col.CompareTag("KorytarzCaly") && my_video.url != Path.Combine(Application.streamingAssetsPath, "zajecia_dod.mp4"))
        {
            my_video.Stop();
            my_video.url = Path.Combine(Application.streamingAssetsPath, "zajecia_dod.mp4");
            my_video.Play();
        }
    }
}
