// Stand-in for the car controller asset's camera: while enabled it follows playerCar from behind at
// distance and height, looking at it raised by heightOffset.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public float distance = 6, height = 2, heightOffset;
    public Transform playerCar;
    public Rigidbody playerRigid;
    public bool FollowPlayer = true;

    void LateUpdate()
    {
        if (!playerCar) return;
        transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
        transform.LookAt(playerCar.position + Vector3.up * heightOffset);
    }
}
