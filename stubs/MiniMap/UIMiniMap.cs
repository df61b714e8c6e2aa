// Stand-in for the minimap plug-in: holds the transform the map centres on.
using UnityEngine;

public class UIMiniMap : MonoBehaviour
{
    public Transform target;
}
