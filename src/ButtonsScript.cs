/*
 * Start frees the cursor that MouseLook locks during play, and StartGame loads the scene named
 * GameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonsScript : MonoBehaviour
{
    void Start()
    {
        
        Cursor.lockState = CursorLockMode.None;  // Разблокируем курсор
        if (Cursor.lockState == CursorLockMode.None)
        {
            Debug.Log("Курсор видим");
        }
    }

    public void StartGame()
    {
        Debug.Log("Нажалось");
        SceneManager.LoadScene("GameScene");
    }
}
