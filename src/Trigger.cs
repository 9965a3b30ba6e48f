/*
 * Fires TriggeredAct once when a Player-tagged collider enters, because Destroy only takes effect
 * later in the frame.
 */
using UnityEngine;

public abstract class Trigger : MonoBehaviour
{
    public abstract void TriggeredAct();
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(gameObject);
            TriggeredAct();
        }
    }
}
