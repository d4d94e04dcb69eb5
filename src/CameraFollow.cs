/*
 * Eases the camera toward the player each physics step, keeping its own z and clamping x and y to
 * the minPos–maxPos box.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private Transform target;
    public float smoothCam = 0.125f;
    public Vector2 minPos;
    public Vector2 maxPos;

    void Start()
    {
        target = GameManager.instance.Player;
    }
    private void FixedUpdate()
    {
        if(transform.position != target.position)
        {
            Vector3 target_Pos = new Vector3(target.position.x, target.position.y, transform.position.z);
            target_Pos.x = Mathf.Clamp(target_Pos.x, minPos.x, maxPos.x);
            target_Pos.y = Mathf.Clamp(target_Pos.y, minPos.y, maxPos.y);
            // With smoothCam 0.125, each step covers an eighth of the remaining gap, so the camera
            // slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, target_Pos, smoothCam);
        }
    }
}
