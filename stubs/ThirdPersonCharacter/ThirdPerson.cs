// Stand-in for the standard third-person character assets: the character's animator, and the user control
// that walks the character along the waypoints GameManager queues (the last entry first) and, when none
// is left, asks GameManager to enter the car again.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public Animator m_Animator;
    }

    public class ThirdPersonUserControl : MonoBehaviour
    {
        public bool WalkingWaypoints;
        public List<GameObject> PlayerWaypoints = new List<GameObject>();
        const float WalkSpeed = 3;

        void Update()
        {
            if (!WalkingWaypoints) return;
            if (PlayerWaypoints.Count == 0)
            {
                WalkingWaypoints = false;
                GameObject.Find("GameManager").GetComponent<GameManager>().EnterExitVehicle();
                return;
            }
            Vector3 to = PlayerWaypoints[PlayerWaypoints.Count - 1].transform.position;
            to.y = transform.position.y;
            transform.LookAt(to);
            transform.position = Vector3.MoveTowards(transform.position, to, WalkSpeed * Time.deltaTime);
            if (transform.position == to) PlayerWaypoints.RemoveAt(PlayerWaypoints.Count - 1);
        }
    }
}
