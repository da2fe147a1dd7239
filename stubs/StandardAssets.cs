// Stand-in for Unity's standard assets: AutoMoveAndRotate with the target the passengers walk to,
// and the WaterBase that the water scripts require.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Transform target;
    }
}

namespace UnityStandardAssets.Water
{
    public class WaterBase : MonoBehaviour { }
}
