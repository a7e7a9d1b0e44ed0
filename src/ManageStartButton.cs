/*
 * Acts as a start button that grows slightly while the mouse hovers over it, shrinks back when the
 * mouse leaves, and loads the next scene in build order when clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManageStartButton : MonoBehaviour
{
    public GameObject testPrefab;

    void Start()
    {
        // Lets mouse events reach trigger colliders as well as solid ones.
        Physics.queriesHitTriggers = true;
    }

    void Update()
    {
        
    }

    private void OnMouseEnter()
    {
        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        Debug.Log("Hover");
    }

    private void OnMouseExit()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        Debug.Log("Not Hover");
    }

    private void OnMouseDown()
    {
        Debug.Log("Click");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
