using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Final door: on use it plays the scare, shows the eye object and fades the screen to black before
/// the menu loads.
/// </summary>
public class DoorFinal : OpenDoor // Наследуем OpenDoor
{
    public GameObject object1Eye;
    public Image blackoutPanel;
    private bool isFading;
    /// <summary>
    /// Hides this class's Start from OpenDoor, so the initial animator state is repeated here.
    /// </summary>
    void Start()
    {
        if (isOpen)
        {
            Doore.SetBool("character_nearby", true);
        }
        object1Eye.SetActive(false);
        if (blackoutPanel != null)
        {
            Color tempColor = blackoutPanel.color;
            tempColor.a = 0f;
            blackoutPanel.color = tempColor;
            // Panel starts fully transparent and inactive so it only covers the view once the fade
            // begins.
            blackoutPanel.gameObject.SetActive(false);
        }
    }

    public override void Interact() // Override метод Interact
    {
        // The ending runs once: another press would close the door and start a second fade.
        if (isFading)
        {
            return;
        }
        isFading = true;
        isOpen = !isOpen;
        if (isOpen)
        {
            Doore.SetBool("character_nearby", true);
        }
        else
        {
            Doore.SetBool("character_nearby", false);
        }
        AudioManager.instance.Play("Screamer");
        AudioManager.instance.Play("Door");
        object1Eye.SetActive(true);
        // Runs on this component, so disabling or destroying the door stops the fade.
        StartCoroutine(FadeOut());
    }
    private IEnumerator FadeOut()
    {
        if (blackoutPanel != null)
        {
            blackoutPanel.gameObject.SetActive(true);
            // Постепенно увеличиваем альфа-компонент цвета панели до 1
            while (blackoutPanel.color.a < 1)
            {
                Color panelColor = blackoutPanel.color;
                // Adds half the frame time, so the fade takes about two seconds, e.g. 60 fps gives
                // 0.0083 per frame.
                panelColor.a += Time.deltaTime / 2; // Можно настроить скорость изменения альфа-компонента
                blackoutPanel.color = panelColor;
                yield return null;
            }

            // Перемещение на другую сцену
            SceneManager.LoadScene(0);
        }
    }
}
