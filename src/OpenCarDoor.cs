/*
 * Plays a timed open-and-close swing on the object's local rotation while StartAnimation is set.
 * About 0.7 s in, it turns toward RotateTowards; about 3.5 s in, it turns back to the rotation
 * recorded in Start. Each swing moves every axis at 75 degrees per second until all three are
 * within 3 degrees of the goal. Closing ends the cycle by clearing the timer and StartAnimation,
 * so setting that flag again replays it.
 */
using UnityEngine;

public class OpenCarDoor : MonoBehaviour {
    public bool RotateArroundY = true;
    public bool RotateArroundX;
    public bool RotateArroundZ;
    /// <summary>
    /// Closed rotation that the close phase returns to; taken in Start, or replaced by
    /// StartPosition on the first run.
    /// </summary>
    Vector3 RotateStart;
	public Vector3 RotateTowards;

	public bool UseStartPosition;
	public Vector3 StartPosition;

    public bool StartAnimation;

    bool OpenDoor;
    bool CloseDoor;

    float Timer;
	
	void Start () {
        RotateStart = transform.localEulerAngles;
	}
	
	void FixedUpdate () {
        if(StartAnimation)
        {
			if(UseStartPosition)
			{
				// Cleared first so the jump to StartPosition happens only on the first animation,
				// not on replays.
				UseStartPosition = false;
				transform.localEulerAngles = StartPosition;
				RotateStart = StartPosition;
			}

            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so Timer counts seconds
            // since the animation began.
            Timer += Time.deltaTime;

            // The narrow windows act as one-shot triggers: with a 0.02 s step, Timer lands inside
            // each 0.1 s window on several steps, and the flag simply stays true.
            if (Timer > 0.7f && Timer < 0.8f)
                OpenDoor = true;

            if (Timer > 3.5f && Timer < 3.6f)
                CloseDoor = true;
            
            if(OpenDoor)
            {
				Vector3 temp = transform.localEulerAngles;
				
				// Per axis, steps toward the target by deltaTime * 75 degrees (1.5 degrees at a
				// 0.02 s step) unless already within 3 degrees; angles compare as Unity reports
				// them, from 0 to 360.
				if(transform.localEulerAngles.x > RotateTowards.x)
				{
					if(Mathf.Abs(transform.localEulerAngles.x - RotateTowards.x) > 3)
						temp.x = transform.localEulerAngles.x - Time.deltaTime * 75;
				}
	
				if(transform.localEulerAngles.x < RotateTowards.x)
				{
					if(Mathf.Abs(transform.localEulerAngles.x - RotateTowards.x) > 3)
						temp.x = transform.localEulerAngles.x + Time.deltaTime * 75;
				}

				if(transform.localEulerAngles.y > RotateTowards.y)
				{
					if(Mathf.Abs(transform.localEulerAngles.y - RotateTowards.y) > 3)
						temp.y = transform.localEulerAngles.y - Time.deltaTime * 75;
				}
	
				if(transform.localEulerAngles.y < RotateTowards.y)
				{
					if(Mathf.Abs(transform.localEulerAngles.y - RotateTowards.y) > 3)
						temp.y = transform.localEulerAngles.y + Time.deltaTime * 75;
				}

				if(transform.localEulerAngles.z > RotateTowards.z)
				{
					if(Mathf.Abs(transform.localEulerAngles.z - RotateTowards.z) > 3)
						temp.z = transform.localEulerAngles.z - Time.deltaTime * 75;
				}
	
				if(transform.localEulerAngles.z < RotateTowards.z)
				{
					if(Mathf.Abs(transform.localEulerAngles.z - RotateTowards.z) > 3)
						temp.z = transform.localEulerAngles.z + Time.deltaTime * 75;
				}
				
				transform.localEulerAngles = temp;
				
				// Opening stops only once all three axes are within 3 degrees; the rotation is
				// left there, not snapped onto the target.
				if(Mathf.Abs(transform.localEulerAngles.x - RotateTowards.x) <= 3)
				{
					if(Mathf.Abs(transform.localEulerAngles.y - RotateTowards.y) <= 3)
					{
						if(Mathf.Abs(transform.localEulerAngles.z - RotateTowards.z) <= 3)
						{
							OpenDoor = false;
						}
					}
				}
            }
            
            if (CloseDoor)
            {
				Vector3 temp = transform.localEulerAngles;
				
				// Same stepping as opening, aimed at RotateStart instead.
				if(transform.localEulerAngles.x > RotateStart.x)
				{
					if(Mathf.Abs(transform.localEulerAngles.x - RotateStart.x) > 3)
						temp.x = transform.localEulerAngles.x - Time.deltaTime * 75;
				}
	
				if(transform.localEulerAngles.x < RotateStart.x)
				{
					if(Mathf.Abs(transform.localEulerAngles.x - RotateStart.x) > 3)
						temp.x = transform.localEulerAngles.x + Time.deltaTime * 75;
				}

				if(transform.localEulerAngles.y > RotateStart.y)
				{
					if(Mathf.Abs(transform.localEulerAngles.y - RotateStart.y) > 3)
						temp.y = transform.localEulerAngles.y - Time.deltaTime * 75;
				}
	
				if(transform.localEulerAngles.y < RotateStart.y)
				{
					if(Mathf.Abs(transform.localEulerAngles.y - RotateStart.y) > 3)
						temp.y = transform.localEulerAngles.y + Time.deltaTime * 75;
				}

				if(transform.localEulerAngles.z > RotateStart.z)
				{
					if(Mathf.Abs(transform.localEulerAngles.z - RotateStart.z) > 3)
						temp.z = transform.localEulerAngles.z - Time.deltaTime * 75;
				}
	
				if(transform.localEulerAngles.z < RotateStart.z)
				{
					if(Mathf.Abs(transform.localEulerAngles.z - RotateStart.z) > 3)
						temp.z = transform.localEulerAngles.z + Time.deltaTime * 75;
				}
				
				transform.localEulerAngles = temp;
				
				if(Mathf.Abs(transform.localEulerAngles.x - RotateStart.x) <= 3)
				{
					if(Mathf.Abs(transform.localEulerAngles.y - RotateStart.y) <= 3)
					{
						if(Mathf.Abs(transform.localEulerAngles.z - RotateStart.z) <= 3)
						{
							CloseDoor = false;
							Timer = 0;
							StartAnimation = false;
						}
					}
				}
            }
        }
	}
}
