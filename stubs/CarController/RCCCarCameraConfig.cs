// Stand-in for the car controller asset's per-car camera settings: the game only switches it on and off.
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour { }
