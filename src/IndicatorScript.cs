/*
 * Drives the turn-indicator flags on an RCC_CarControllerV3. A call for either side switches the
 * other side's On flag and stored status off, then sets this side's On flag to the argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndicatorScript : MonoBehaviour
{

    public RCC_CarControllerV3 carController;
    private bool IndicatorStatusLeft = false;
    private bool IndicatorStatusRight = false;


    public void LeftIndicator(bool flag)
    {
        carController.rightIndicatorOn = false;
        IndicatorStatusRight = false;
        // When flag is true the stored status flips: the first press sets Off to false and the
        // second sets it to true, while On stays true. A false call only clears On.
        if (flag)
        {
            if (!IndicatorStatusLeft)
            {
                IndicatorStatusLeft = true;
                carController.leftIndicatorOff = false;
            }
            else if (IndicatorStatusLeft)
            {
                IndicatorStatusLeft = false;
                carController.leftIndicatorOff = true;
            }

        }


        carController.leftIndicatorOn = flag;
    }


    public void RightIndicator(bool flag)
    {
        carController.leftIndicatorOn = false;
        IndicatorStatusLeft = false;
        if (flag)
        {
            if (!IndicatorStatusRight)
            {
                IndicatorStatusRight = true;
                carController.rightIndicatorOff = false;
            }
            else if (IndicatorStatusRight)
            {
                IndicatorStatusRight = false;
                carController.rightIndicatorOff = true;
            }

        }
        carController.rightIndicatorOn = flag;
    }



}
