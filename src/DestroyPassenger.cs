using UnityEngine;

/// <summary>
/// A passenger: reaching the vehicle hands it to OnAddPassenger, then it is destroyed.
/// </summary>
public class DestroyPassenger : MonoBehaviour
{
    public delegate void AddPassenger(GameObject passenger);
    public static event AddPassenger OnAddPassenger;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Vehicle"))
        {
            OnAddPassenger(gameObject);
            Destroy(gameObject);
        }
    }
}
