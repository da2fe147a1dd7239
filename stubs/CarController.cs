// Stand-in for the car controller package's RCC_CarControllerV3: only the indicator flags that
// IndicatorScript sets; the lights that read them are not rebuilt.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool leftIndicatorOn, leftIndicatorOff, rightIndicatorOn, rightIndicatorOff;
}
