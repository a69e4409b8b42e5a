/*
 * Eases the camera each frame so its target sits on a chosen viewport point, and unparents the
 * camera in every scene except Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmoothCamera2D : MonoBehaviour
{
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;
    public Transform target;

    /// <summary>
    /// Only z starts at 0.5; x and y start at 0, so the default viewport point is the lower-left
    /// corner.
    /// </summary>
    public float x, y, z = 0.5f;

    void Start() {
        Scene scene = SceneManager.GetActiveScene();

        if (!scene.name.Equals("Menu") ) {
            this.gameObject.transform.parent = null;
        }
    }

    void Update ()
    {
        if (target)
        {
            Vector3 delta = this.target.position - this.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(this.x, this.y, this.z)); 
           
            Vector3 destination = transform.position + delta;
            
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
