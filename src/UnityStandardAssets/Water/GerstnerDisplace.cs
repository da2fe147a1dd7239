using UnityEngine;

namespace UnityStandardAssets.Water
{
    /// <summary>
    /// Adds nothing to Displace and toggles the same shader keywords.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(WaterBase))]
    public class GerstnerDisplace : Displace
    {}
}
