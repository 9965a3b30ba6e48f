/*
 * Toggles a door through the Animator bool character_nearby and plays the Door sound, and the
 * prompt text follows the current state.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour, IInteractable
{
    public Animator Doore;
    public bool isOpen;
    
    void Start()
    {
        // Applies an open state set in the inspector when the scene starts.
        if (isOpen)
        {
            Doore.SetBool("character_nearby", true);
        }
    }

    public string getDescription()
    {
        if (isOpen)
        {
            return ("Press [E] to close the door");
        }
        else
        {
            return ("Press [E] to open the door");
        }
    }

    /// <summary>
    /// Virtual so that subclasses can replace the toggle.
    /// </summary>
    public virtual void Interact()
    {
        isOpen = !isOpen;
        if (isOpen)
        {
            Doore.SetBool("character_nearby", true);
        }
        else
        {
            Doore.SetBool("character_nearby", false);
        }
        AudioManager.instance.Play("Door");
    }
}
