/*
 * Loads DeathScene when the player enters, unless the suit object is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerUILose : Trigger
{
    public GameObject suit;
    public override void TriggeredAct()
    {
        if (!suit.activeSelf)
        {
            SceneManager.LoadScene("DeathScene");
        }
    }
}
