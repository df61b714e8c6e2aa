// Stand-in for the car controller asset: a plain car that takes throttle v and steering h from the active
// "DrivingControls" TestCarScript each fixed step, speeds up, brakes, turns and moves, and reports its speed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;                 // km/h, never negative
    const float MaxSpeed = 120, Acceleration = 30, BrakeForce = 60, Drag = 10, TurnRate = 60;
    float signedSpeed;

    void FixedUpdate()
    {
        GameObject controls = GameObject.Find("DrivingControls");
        TestCarScript input = controls ? controls.GetComponent<TestCarScript>() : null;
        float v = input != null ? input.v : 0, h = input != null ? input.h : 0;
        if (v > 0) signedSpeed = Mathf.Min(signedSpeed + Acceleration * Time.deltaTime, MaxSpeed);
        else if (v < 0) signedSpeed = Mathf.Max(signedSpeed - BrakeForce * Time.deltaTime, -MaxSpeed / 4);
        else signedSpeed = Mathf.MoveTowards(signedSpeed, 0, Drag * Time.deltaTime);
        transform.Rotate(0, h * TurnRate * Mathf.Clamp(signedSpeed / 20, -1, 1) * Time.deltaTime, 0);
        transform.Translate(Vector3.forward * signedSpeed / 3.6f * Time.deltaTime);
        speed = Mathf.Abs(signedSpeed);
    }
}
