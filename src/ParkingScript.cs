/*
 * A parking zone fills a UI image while a collider tagged Vehicle stays inside it, and acts once
 * the image is full. Depending on its flags it does one of three things. It can raise
 * OnObjectParked after 3 seconds, which GamePlayScript turns into level completion. It can raise
 * OnShowNext so GamePlayScript swaps in the next vehicle. Otherwise it walks the people children
 * to the vehicle and reveals NextPoint. A Player or Vehicle collider entering or leaving resets
 * the fill, and isParked makes the full-zone branch run once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public class ParkingScript : MonoBehaviour
{

    public UnityEngine.UI.Image ParkingImage;
    public float fillingSpeed = 0.02f;
    public GameObject parkingFBX;
    public bool isParked = false;
    public GameObject people;
    public GameObject NextPoint;
    public bool isParkingLevel = false;
    public bool isMultiParking = false;
    /// <summary>
    /// 1-based number of the vehicle under the players that takes over when a multi-parking zone
    /// fills.
    /// </summary>
    public int nextVehicleNumber = 1;
    public GameObject FadingImage;
    Rigidbody PlayerRigidBody;
    // Use this for initialization
    void Start()
    {
        ParkingImage.fillAmount = 0;
        // Outside parking levels, the next point stays hidden until a parking sequence reveals it.
        if(isParkingLevel == false)
        {
            NextPoint.SetActive(false);
        }
    }

    public delegate void ObjectParked();
    public static event  ObjectParked OnObjectParked;

    public delegate void ShowNext(int i);
    public static event ShowNext OnShowNext;


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player") || other.gameObject.tag.Equals("Vehicle"))
        {
            ParkingImage.fillAmount = 0;
            
        }
    }

    private void OnTriggerStay(Collider other)
    {

        if ( other.gameObject.tag.Equals("Vehicle"))
        {
            FadingImage.GetComponent<Animator>().speed = 2f;
            FadingImage.SetActive(true);
            // Adds fillingSpeed on each OnTriggerStay call, so the default of 0.02 fills the image
            // after 50 calls.
            ParkingImage.fillAmount += fillingSpeed;
            if (ParkingImage.fillAmount >= 1 && isParked == false)
            {
                isParked = true;
                // The rigidbody is taken from the collider's grandparent and frozen while the zone
                // acts.
                PlayerRigidBody = other.gameObject.transform.parent.parent.GetComponent<Rigidbody>();

                if (PlayerRigidBody != null)
                {
                    PlayerRigidBody.isKinematic = true;
                }

                ParkingImage.enabled = false;
                parkingFBX.SetActive(false);

                // Single-zone parking levels other than level 1 finish the level. Multi-parking
                // zones hand over to the next vehicle. Anything else, including level 1, runs the
                // passenger walk.
                if (!isMultiParking && GameConstants.currentLevelNumber != 1 && isParkingLevel)
                {
                    StartCoroutine(showLevelComplete());
                }
                else if(isMultiParking)
                {
                    NextPoint.SetActive(true);
                    OnShowNext(nextVehicleNumber);
                    Debug.Log("Activate next Car");
                }
                else
                {
                    StartCoroutine(startMoving(other.gameObject.transform.parent.parent.gameObject));
                }
            }
        }

    }
    /// <summary>
    /// Sends each people child toward the vehicle one second apart, then waits 2 seconds more.
    /// After that it unfreezes the vehicle, shows NextPoint, resets the image and disables this
    /// zone; with 3 people this takes 5 scaled seconds.
    /// </summary>
    IEnumerator startMoving(GameObject target)
    {
        for (int i = 0; i < people.transform.childCount; i++)
        {
            people.transform.GetChild(i).gameObject.GetComponent<AutoMoveAndRotate>().target = target.transform;
            people.transform.GetChild(i).gameObject.GetComponent<AutoMoveAndRotate>().enabled = true;
            people.transform.GetChild(i).gameObject.GetComponent<Animation>().Play("walk");
            yield return new WaitForSeconds(1);
        }

        yield return new WaitForSeconds(2);

        FadingImage.GetComponent<Animator>().SetBool("FadeIn", true);
        PlayerRigidBody = target.GetComponent<Rigidbody>();

        if (PlayerRigidBody != null)
        {
            PlayerRigidBody.isKinematic = false;
        }
        FadingImage.SetActive(false);
        NextPoint.SetActive(true);
        ParkingImage.fillAmount = 0;
        ParkingImage.enabled = true;
        this.gameObject.SetActive(false);


    }


    IEnumerator showLevelComplete()
    {
        yield return new WaitForSeconds(3);
        OnObjectParked();
        Debug.Log("level complete ");
    }





    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals("Player") || other.gameObject.tag.Equals("Vehicle"))
        {
            ParkingImage.fillAmount = 0;
            FadingImage.SetActive(false);
        }
    }
}
