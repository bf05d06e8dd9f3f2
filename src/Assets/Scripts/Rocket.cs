/*
 * Flies the lander. UI buttons set or clear flags; FixedUpdate applies thrust and torques in the
 * rocket's own frame each physics step and copies vertical velocity to the static vel read by
 * LandingBoat. Fuel is the width of a GUI bar drained in OnGUI; at zero, FixedUpdate cuts thrust
 * for good. Start picks the starting pose from TitleGUI.hard.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rocket : MonoBehaviour
{

    Rigidbody rb;
    /// <summary>
    /// Applied in local space, so a tilted rocket is pushed along its tilt.
    /// </summary>
    Vector3 force = new Vector3(0, 2200, 0);
    Vector3 rightTorque = new Vector3(0, 0, -200);
    Vector3 leftTorque = new Vector3(0, 0, 200);
    Vector3 backTorque = new Vector3(-200, 0, 0);
    Vector3 frontTorque = new Vector3(200, 0, 0);
    bool rightSteer;
    bool leftSteer;
    bool frontSteer;
    bool backSteer;

    public static bool throttleEngaged = false;
    public static float vel;


    Rect fuelRect;
    public Texture2D backfuel;
    public Texture2D fuel;
    /// <summary>
    /// fuelRect shrinks from this 120 width while tankRect stays as the background.
    /// </summary>
    int fueltankX = 10;
    int fueltankY = 200;
    int fueltankW = 120;
    int fueltankH = 25;
    Rect tankRect;

    public AudioClip throttleAudio;
    public AudioClip sinkAudio;
    AudioSource Audio;
    public GameObject explosionSite;
    public GameObject thrustFire;

    Vector3 origin = new Vector3(0, 0, 0);

    public Image back;
    public Image front;
    public Text backtxt;
    public Text fronttxt;



    // Use this for initialization
    void Start()
    {
        Audio = GetComponent<AudioSource>();
        tankRect = new Rect(fueltankX, fueltankY, fueltankW, fueltankH);
        fuelRect = new Rect(fueltankX, fueltankY, fueltankW, fueltankH);
        if (TitleGUI.hard)
        {
            // Integer Random.Range excludes the maximum: each axis tilts -2 to 1 degrees, start x
            // and z span -5 to 4.
            transform.Rotate(new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(-2, 2)));
            transform.position = new Vector3(Random.Range(-5, 5), 30, Random.Range(-5, 5));

        }
        else
        {
            // Easy mode hides the front and back controls.
            front.enabled = false;
            back.enabled = false;
            fronttxt.enabled = false;
            backtxt.enabled = false;
            transform.Rotate(new Vector3(0, Random.Range(-10, 10), Random.Range(-10, 10)));
            transform.position = new Vector3(Random.Range(-10, 10), 30, 0);
        }

        rb = GetComponent<Rigidbody>();
        vel = rb.velocity.y;

    }


    void FixedUpdate()
    {

        vel = rb.velocity.y;

        if (throttleEngaged)
        {
            rb.AddRelativeForce(force);
        }

        if (rightSteer)
        {
            rb.AddRelativeTorque(rightTorque);
        }

        if (leftSteer)
        {
            rb.AddRelativeTorque(leftTorque);
        }

        if (frontSteer)
        {
            rb.AddRelativeTorque(frontTorque);
        }

        if (backSteer)
        {
            rb.AddRelativeTorque(backTorque);
        }

        // Zeroing force.y stops later throttle presses from pushing, though onThrottle sets the
        // flag again.
        if (fuelRect.width <= 0)
        {
            throttleEngaged = false;
            Audio.Stop();
            force.y = 0;

        }
    }

    public void onThrottle()
    {
        throttleEngaged = true;
        // The flag is set even when empty; FixedUpdate clears it, and flame and sound need fuel
        // left.
        if (fuelRect.width > 0)
        {
            Instantiate(thrustFire, explosionSite.transform);
            Audio.PlayOneShot(throttleAudio);
        }
    }

    public void onThrottleRelease()
    {
        throttleEngaged = false;
        Audio.Stop();

    }

    public void onLeftSteer()
    {
        leftSteer = true;
    }

    public void onRightSteer()
    {
        rightSteer = true;
    }

    public void onFrontSteer()
    {
        frontSteer = true;
    }

    public void onBackSteer()
    {
        backSteer = true;
    }

    public void onLeftSteerRelease()
    {
        leftSteer = false;
    }

    public void onRightSteerRelease()
    {
        rightSteer = false;
    }

    public void onFrontSteerRelease()
    {
        frontSteer = false;
    }

    public void onBackSteerRelease()
    {
        backSteer = false;
    }


    void OnGUI()
    {
        GUI.DrawTexture(tankRect, backfuel);
        GUI.DrawTexture(fuelRect, fuel);

        // Drains 0.1 per OnGUI call, which can come several times a frame; 120 width lasts at most
        // 1200 calls.
        if (throttleEngaged)
        {
            if (fuelRect.width <= 0)
            {
                fuelRect.width = 0;
            }
            else
            {
                fuelRect.width -= 0.1f;
            }
        }

    }


}
