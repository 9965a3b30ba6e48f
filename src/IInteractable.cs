/*
 * Anything PlayerInteraction can aim at must give a prompt text and an E-key action.
 */
using UnityEngine;

public interface IInteractable
{
    void Interact();
    string getDescription();
}
