// Stand-in for the on-screen joystick package (CnControls): resetting the stick writes a log line.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public void ResetJoyStick()
        {
            Debug.Log("SimpleJoystick.ResetJoyStick");
        }
    }
}
