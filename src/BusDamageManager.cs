using UnityEngine;

/// <summary>
/// Sits on the bus: every collision takes damage off its health, and when none is left the level
/// fails through OnHealthLose, once.
/// </summary>
public class BusDamageManager : MonoBehaviour
{
    public float health = 100;
    public float damage = 10;

    public delegate void HealthLose();
    public static event HealthLose OnHealthLose;

    private void OnCollisionEnter(Collision collision)
    {
        if (health <= 0)
        {
            return;
        }
        health -= damage;
        if (health <= 0)
        {
            OnHealthLose();
        }
    }
}
