/*
 * Gives a timed forward push: Space starts a boost only when idle, FixedUpdate applies force for
 * boostDuration, and a cooldown of cooldownDuration follows; a fill bar drains and refills only
 * while its object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveNew : MonoBehaviour
{
    private Rigidbody rb;

    public float boostSpeed = 2f; // Значение самого ускорения
    public float boostDuration = 1f; // Время ускорения
    public float cooldownDuration = 1.5f; // Время перезарядки

    private bool isBoosting = false;
    private bool isCooldown = false;
    /// <summary>
    /// Shared by the boost and cooldown phases, and each phase resets it when it ends.
    /// </summary>
    private float elapsedTime = 0f;

    public GameObject BoostBar;
    public Image boostBar;
    public float Boost;
    public float maxBoost;
    public float boostCost;
    public float boostRecharge;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        HandleInput();
    }
    void FixedUpdate()
    {
        if (isBoosting)
        {
            MoveCharacter(boostSpeed);
            // With boostDuration 1 and a 0.02 s physics step, force is added for about 50 steps.
            elapsedTime += Time.fixedDeltaTime;
            if (BoostBar.activeSelf)
            {
                // Inside FixedUpdate deltaTime equals the fixed step, so Boost 10 with boostCost 5
                // loses 0.1 per step and stops at 0.
                Boost -= boostCost * Time.deltaTime;
                if (Boost < 0)
                {
                    Boost = 0;
                }
                boostBar.fillAmount = Boost / maxBoost;
            }
            if (elapsedTime >= boostDuration)
            {
                isBoosting = false;
                elapsedTime = 0f;
                // The cooldown block below runs in this same step, so the cooldown timer already
                // holds one step when this step ends.
                isCooldown = true;
            }
        }
        // Если в процессе перезарядки, то счетчик времени сбрасывать не нужно.
        // Мы просто просчитываем время перезарядки, пока оно не закончится.
        if (isCooldown)
        {
            elapsedTime += Time.fixedDeltaTime;
            if (BoostBar.activeSelf)
            {
                Boost += boostRecharge * Time.deltaTime;
                if (Boost > maxBoost)
                {
                    Boost = maxBoost;
                }
                boostBar.fillAmount = Boost / maxBoost;
            }
            if (elapsedTime >= cooldownDuration)
            {
                isCooldown = false;
                elapsedTime = 0f;
            }
        }

    }

    private void HandleInput()
    {
        // Presses during a boost or a cooldown are ignored.
        if (Input.GetKeyDown(KeyCode.Space) && !isBoosting && !isCooldown)
        {
            isBoosting = true;
            if (BoostBar.activeSelf)
            {
            AudioManager.instance.Play("Boost");
            }
        }
    }

    private void MoveCharacter(float speed)
    {
        Vector3 force = transform.forward * speed;
        rb.AddForce(force);
    }
}
