/*
 * Records passengers announced through DestroyPassenger.OnAddPassenger and reveals one DummyPerson
 * per passenger, in array order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassengerManager : MonoBehaviour
{

    public List<GameObject> passengers;
    public GameObject[] DummyPerson;
    public int index;
    // Use this for initialization
    void OnEnable()
    {

        passengers = new List<GameObject>();
        DestroyPassenger.OnAddPassenger += addPassenger;
        index = 0;


    }
    private void OnDisable()
    {
        DestroyPassenger.OnAddPassenger -= addPassenger;
    }

    void addPassenger(GameObject obj)
    {
        Debug.Log("new passenger added : " + obj.name);
        passengers.Add(obj);
        // Passengers beyond the dummy count are still listed but reveal nothing; with 3 dummies, a
        // fourth passenger only joins the list.
        if (index < DummyPerson.Length)
        {
            DummyPerson[index].SetActive(true);
            index++;
        }

    }




}
