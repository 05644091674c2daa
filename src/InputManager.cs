/*
 * Stores throttle and brake pedal values as settable public properties.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public float ThrottlePedal { get; set; }
    public float BrakePedal { get; set; }
}
