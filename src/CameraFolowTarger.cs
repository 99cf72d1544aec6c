using UnityEngine;

/// <summary>
/// Moves toward the target and turns to its direction of travel, or with followVelocity off to
/// the way it faces.
/// </summary>
public class CameraFolowTarger : MonoBehaviour
{
    public Transform target;
    public float turnSpeed = 1;
    public float moveSpeed = 50;
    public bool followVelocity = true;
    private Vector3 lastTargetPosition;

    private void Update()
    {
        Vector3 heading = followVelocity ? target.position - lastTargetPosition : target.forward;
        lastTargetPosition = target.position;

        transform.position = Vector3.Lerp(transform.position, target.position, moveSpeed * Time.deltaTime);

        if (heading.magnitude > 0.001f)
        {
            float yaw = Mathf.Atan2(heading.x, heading.z) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, Mathf.LerpAngle(transform.rotation.eulerAngles.y, yaw, turnSpeed * Time.deltaTime), 0);
        }
    }
}
