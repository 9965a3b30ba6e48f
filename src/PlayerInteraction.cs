/*
 * Each frame casts a ray from the screen center up to interactionDiatance, shows the prompt of the
 * IInteractable it hits, and calls Interact when E is pressed in that frame.
 */
using TMPro;
using UnityEngine;

public class PlayerInteraction : MonoBehaviour
{
    public Camera fpsCam;
    public float interactionDiatance;
    public GameObject interactionUI;
    public TextMeshProUGUI interactionText;

    void Update()
    {
        interactionRay();
    }

    void interactionRay()
    {
        Ray ray = fpsCam.ViewportPointToRay(Vector3.one / 2f); //Вычисление центра
        RaycastHit hitinfo;
        bool hitSomething = false;

        if (Physics.Raycast(ray, out hitinfo, interactionDiatance)) //Проверка попадания луча
        {
            // Only the GameObject of the hit collider is searched for the interface.
            IInteractable interactableObj = hitinfo.collider.GetComponent<IInteractable>();
            if (interactableObj != null)
            {
                hitSomething = true;
                interactionText.text = interactableObj.getDescription();
                if (Input.GetKeyDown(KeyCode.E))
                {
                    interactableObj.Interact();
                }
            }
        }

        // Hidden whenever the ray misses or hits something without the interface.
        interactionUI.SetActive(hitSomething);
    }
}
