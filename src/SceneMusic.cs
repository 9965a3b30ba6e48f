/*
 * Starts the Back and Siren sounds when the scene begins.
 */
using UnityEngine;

public class SceneMusic : MonoBehaviour
{
    void Start()
    {
        AudioManager.instance.Play("Back");
        AudioManager.instance.Play("Siren");
    }
}
