/*
 * Maps on-screen gas and brake pads and a steering-wheel object to inputs on the sibling
 * CarControl each frame. Awake caches CarControl, Start finds the pads and wheel by scene name,
 * and Update uses all of them.
 */
using UnityEngine;

[System.Serializable]
public class CarExternalInput : MonoBehaviour
{
    protected CarControl m_CarControl;

    public Joystick joyGas;
    public Joystick joyBrake;

    private Direksiyon direksiyonAndroid;

    private bool crashed;
    private bool ileriMi;
    
    public void Awake() 
    {
        m_CarControl = GetComponent<CarControl>();
    }

    public void Start() 
    {
        joyBrake = GameObject.Find("Brake Pad").GetComponent<Joystick>();
        joyGas = GameObject.Find("Gas Pad").GetComponent<Joystick>();

        direksiyonAndroid = GameObject.Find("Direksiyon").GetComponent<Direksiyon>();
    }

    public void Update()
    {
        // Wheel tilt as a fraction of its maximum angle, with the sign flipped.
        m_CarControl.steerInput = -1 * direksiyonAndroid.EgimiAl() / direksiyonAndroid.maksimumDonusAcisi;

        // Speed from velocity along the car's forward and right axes, ignoring its up axis.
        float hiz = new Vector2(
            Vector3.Dot(rigidbody.velocity, transform.forward),
            Vector3.Dot(rigidbody.velocity, transform.right)
            ).magnitude;        

        if (joyBrake.tapCount > 0 && !m_CarControl.crashed && !m_CarControl.outOfTime && !m_CarControl.isclear)
        {
            // Braking while moving forward above 1 applies the brakes, and below 2 ileriMi clears,
            // so at 1.5 this frame brakes and the next held frame reverses.
            if (hiz > 1 && ileriMi)
            {
                if (hiz < 2) //duruş
                    ileriMi = false;

                m_CarControl.handbrakeInput = 1;
                m_CarControl.brakeInput = 1;
                m_CarControl.gearInput = -1;
            }
            else
            {
                m_CarControl.handbrakeInput = 0;
                m_CarControl.brakeInput = 0;
                m_CarControl.gearInput = -1;
                m_CarControl.motorInput = 1;
            }
        }
        else
        {
            m_CarControl.brakeInput = 0;
            if (joyGas.tapCount > 0 && !m_CarControl.crashed && !m_CarControl.outOfTime && !m_CarControl.isclear)
            {
                ileriMi = true;
                m_CarControl.motorInput = 1;
                m_CarControl.gearInput = 1;
            }
            else
                m_CarControl.motorInput = 0;
        }

        // Runs last, so it alone sets handbrakeInput for the frame.
        if (m_CarControl.crashed || m_CarControl.outOfTime || m_CarControl.isclear)
            m_CarControl.handbrakeInput = 1;
        else
            m_CarControl.handbrakeInput = 0;
    }
}
