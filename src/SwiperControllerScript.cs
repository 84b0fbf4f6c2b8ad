/*
 * Holds jump tuning values and hands itself to a SwiperController, which is told about each enable
 * and disable.
 */
using UnityEngine;
using TelriFen.Client;

public class SwiperControllerScript : MonoBehaviour
{
    public SwiperController Controller;
    public float JumpTimeout = 0.4f;
    public float BurstTimeout = 0.4f;
    public float Gravity = 0.5f;
    public float SoftGravityModifier = 0.65f;
    public float JumpAnimationSpeed = 1.0f;
    public float JumpTrustStartingPhase = 5.0f;
    public float JumpTrustMainPhase = 12.0f;
    public SwiperControllerScript()
    {
    }
    void OnEnable()
    {
        // Creating the controller only when it is missing means re-enabling reuses it.
        if (Controller == null)
        {
            Controller = new SwiperController(this);
        }
        Controller.OnEnable();
    }
    void OnDisable()
    {
        Controller.OnDisable();
    }
}
