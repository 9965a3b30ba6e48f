/*
 * Toggles the spacesuit: the item objects show when isOn is true, and the UI objects, boost UI
 * included, show when it is false.
 */
using UnityEngine;

public class WearUI : MonoBehaviour, IInteractable
{
    public GameObject object1Item;
    public GameObject object2Item;
    public GameObject object3Item;
    public GameObject object1UI;
    public GameObject object2UI;
    public GameObject object3UI;
    public GameObject objectBoostUI;
    public bool isOn;

    void Start()
    {
        // Установите начальное состояние видимости объектов
        SetObjectsVisibility(isOn);
    }

    public string getDescription()
    {
        // The prompt stays the same whatever value isOn holds.
        return ("Press [E] to wear the spacesuit");
    }

    public void Interact()
    {
        isOn = !isOn;
        SetObjectsVisibility(isOn);
        AudioManager.instance.Play("Wear");
    }

    /// <summary>
    /// Start and Interact both use this, so the inspector value of isOn sets the first state.
    /// </summary>
    private void SetObjectsVisibility(bool isVisible)
    {
        object1Item.SetActive(isVisible);
        object2Item.SetActive(isVisible);
        object3Item.SetActive(isVisible);

        object1UI.SetActive(!isVisible);
        object2UI.SetActive(!isVisible);
        object3UI.SetActive(!isVisible);
        
        objectBoostUI.SetActive(!isVisible);
    }
}
