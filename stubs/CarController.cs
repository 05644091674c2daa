// Stand-in for Standard Assets' car controller (UnityStandardAssets.Vehicles.Car): only the top
// speed that src/ reads and sets; nothing drives.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float m_Topspeed = 200f;
    }
}
