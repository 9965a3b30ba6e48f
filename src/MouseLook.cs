/*
 * Turns playerBody from mouse movement each frame, keeping pitch and yaw as running angles on the
 * same transform.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensetivity = 100f;
    private float xRotation = 0f; 
    private float yRotation = 0f;
    public Transform playerBody;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked; // Блокирование курсора
    }

    void Update()
    {
        // Scaling by deltaTime turns axis input into degrees, so 0.5 × 100 × 0.02 gives 1 degree
        // this frame.
        float mouseX = Input.GetAxis("Mouse X") * mouseSensetivity * Time.deltaTime; // Считывание движения мыши
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensetivity * Time.deltaTime;

        xRotation -= mouseY; 
        yRotation += mouseX;

        xRotation = Mathf.Clamp(xRotation, -90f, 90f); // Ограничение вращения по вертикали
        playerBody.localRotation = Quaternion.Euler(xRotation, yRotation, 0f); 
    }
}
