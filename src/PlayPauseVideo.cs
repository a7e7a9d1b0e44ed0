/*
 * Casts a ray forward from this object each frame, limited to rayLength units and the interaction
 * layer mask. When the ray hits an object tagged Assistant, a faint icon shows the state of the
 * first VideoPlayer on it or its children: loading while unprepared, pause while playing, and play
 * otherwise. A left click then pauses a playing video or resumes a paused one. When nothing is
 * hit, the icon is made fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PlayPauseVideo : MonoBehaviour
{
    GameObject raycastedObj;

    public Image playSignObj;
    public Texture playSignSprite;
    public Sprite playSign;
    public Sprite pauseSign;
    public Sprite loadSign;

    [SerializeField] private LayerMask layerMaskInteract;
    [SerializeField] private int rayLength = 10;

    void Update()
    {
        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        if (Physics.Raycast(transform.position, fwd, out hit, rayLength, layerMaskInteract.value))
        {
            // A hit on an untagged object changes nothing, so the icon keeps whatever sprite and
            // alpha it had on the previous frame.
            if (hit.collider.CompareTag("Assistant"))
            {
                raycastedObj = hit.collider.gameObject;

                if (!raycastedObj.GetComponentInChildren<VideoPlayer>().isPrepared)
                {
                    playSignObj.sprite = loadSign;
                    playSignObj.rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    playSignObj.rectTransform.localScale = new Vector3(2.5f, 2.5f, 1f);
                }
                else if (raycastedObj.GetComponentInChildren<VideoPlayer>().isPlaying)
                {
                    playSignObj.sprite = pauseSign;
                    playSignObj.rectTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    playSignObj.rectTransform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    playSignObj.sprite = playSign;
                    playSignObj.rectTransform.rotation = Quaternion.Euler(0f, 0f, -1f);
                    playSignObj.rectTransform.localScale = new Vector3(1f, 1f, 1f);
                }

                // An alpha of 90 out of 255 makes the icon roughly a third opaque.
                playSignObj.color = new Color32(255, 255, 255, 90);
                if (Input.GetMouseButtonDown(0))
                {
                    if (raycastedObj.GetComponentInChildren<VideoPlayer>().isPlaying)
                    {
                        raycastedObj.GetComponentInChildren<VideoPlayer>().Pause();
                    } else if (raycastedObj.GetComponentInChildren<VideoPlayer>().isPaused){
                        raycastedObj.GetComponentInChildren<VideoPlayer>().Play();
                    }
                }
            }
        }
        else
        {
            playSignObj.color = new Color32(255, 255, 255, 0);
        }
    }
}
