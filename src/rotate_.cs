/*
 * Animates an object in the mode picked by obj_status: spin at x, y, z degrees per second, bob
 * vertically above center_val, or ease toward height y once move_once_ is true.
 */
using UnityEngine;

public class rotate_ : MonoBehaviour {
    public enum status { rotate, move, move_once };
    public float speed = 1.2f;
    public float x, y, z;
    private float delta_val;
    public float ping_pong_val;
    public float center_val;

    public status obj_status;

    [HideInInspector]
    public bool move_once_;

    // Start is called before the first frame update
    void Start() {
        move_once_ = false;
    }

    // Update is called once per frame
    void Update() {
        this.delta_val = Time.deltaTime;

        if (obj_status == status.rotate) {
            transform.Rotate(this.x * this.delta_val, this.y * this.delta_val, this.z * this.delta_val);
        } else if (obj_status == status.move) {
            // With speed 1.2 and ping_pong_val 2, one up-and-down cycle takes about 3.3 seconds.
            transform.position = new Vector3(transform.position.x, center_val + Mathf.PingPong(Time.time * this.speed, ping_pong_val), transform.position.z);
            
        } else if (obj_status == status.move_once) {
            if (this.move_once_) {
                // Lerping from the current position each frame closes a fraction of the gap, so y
                // is approached but never exactly reached.
                transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, this.y, transform.position.z), this.delta_val * this.speed);
            }
        }
    }
}
