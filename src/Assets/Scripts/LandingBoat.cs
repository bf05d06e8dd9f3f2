/*
 * Judges the landing and restarts the round. Collisions set one flag per leg, and set the static
 * gameOver on a hard leg hit or the rocket body touching; Sea sets the static sink. Update turns
 * success, gameOver or sink into one outcome: it sets block, adds to the PlayerPrefs counter,
 * shows the score, then Wait reloads the game scene. Static fields are shared with Rocket and Sea.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LandingBoat : MonoBehaviour
{

    public Text Score;
    public GameObject explosion;
    public GameObject fire;
    public GameObject explosionSite;
    public Canvas canvas;

    /// <summary>
    /// Totals kept across runs, loaded from PlayerPrefs in Start and written back on each outcome.
    /// </summary>
    static int failures;
    static int successes;
    bool success = false;
    bool failure = false;

    private string leg;
    bool leg1 = false;
    bool leg2 = false;
    bool leg3 = false;
    bool leg4 = false;
    Vector3 pos;
    public static bool gameOver = false;
    public static bool sink = false;
    public AudioClip explosionAudio;
    public AudioClip cheerAudio;
    AudioSource Audio;
    /// <summary>
    /// Reload delay; DestroyLeg sets 5 and Sea sets 3, and the static keeps the last value across
    /// reloads.
    /// </summary>
    public static float seconds = 5f;
    /// <summary>
    /// Once set, Sea, the rocket-body check and the success check add no second result until Start
    /// clears it.
    /// </summary>
    public static bool block = false;
    Collision col;
    float velY;
    /// <summary>
    /// Counts leg contacts since Start; only the first contact can raise gameOver.
    /// </summary>
    static int once;

    // Use this for initialization
    void Start()
    {
        once = 0;
        block = false;
        Audio = GetComponent<AudioSource>();
        successes = PlayerPrefs.GetInt("Successes");
        failures = PlayerPrefs.GetInt("Failures");
        Score.text = "Score: " + successes + "/" + failures;
        AdManager.loadInterstitial();

    }

    // Update is called once per frame
    void Update()
    {

        velY = Rocket.vel;

        // Success needs vertical speed exactly zero with all four legs touching; clearing the
        // flags stops it firing again.
        if (velY == 0 && leg1 == true && leg2 == true && leg3 == true && leg4 == true && block == false)
        {
            success = true;
            leg1 = false;
            leg2 = false;
            leg3 = false;
            leg4 = false;
        }

        if (gameOver)
        {
            canvas.enabled = false;
            Instantiate(explosion, explosionSite.transform);
            Instantiate(fire, explosionSite.transform);
            block = true;
            failures = failures + 1;
            PlayerPrefs.SetInt("Failures", failures);
            PlayerPrefs.Save();
            updateScore();
            // Clearing the static makes this branch run once per outcome instead of adding a
            // failure every frame.
            gameOver = false;
            StartCoroutine(Wait());

        }

        if (sink)
        {
            canvas.enabled = false;
            block = true;
            failures = failures + 1;
            PlayerPrefs.SetInt("Failures", failures);
            PlayerPrefs.Save();
            updateScore();
            sink = false;
            StartCoroutine(Wait());
        }

        if (success)
        {
            canvas.enabled = false;
            block = true;
            successes = successes + 1;
            PlayerPrefs.SetInt("Successes", successes);
            PlayerPrefs.Save();
            updateScore();
            Audio.PlayOneShot(cheerAudio);
            success = false;
            StartCoroutine(Wait());
        }


    }

    /// <summary>
    /// Waits the current seconds, then shows an interstitial and reloads the game scene.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(seconds);
        AdManager.Instance.showInterstitial();
        Application.LoadLevel("game");
    }



    void updateScore()
    {
        Score.text = "Score: " + PlayerPrefs.GetInt("Successes") + "/" + PlayerPrefs.GetInt("Failures");
    }

    void OnCollisionEnter(Collision col)
    {

        leg = col.collider.name;
        if (leg == "leg1")
        {
            leg1 = true;
            DestroyLeg(col);
        }

        if (leg == "leg2")
        {
            leg2 = true;
            DestroyLeg(col);
        }

        if (leg == "leg3")
        {
            leg3 = true;
            DestroyLeg(col);
        }
        if (leg == "leg4")
        {
            leg4 = true;
            DestroyLeg(col);
        }

        if (col.collider.name == "Rocket" && block == false)
        {
            gameOver = true;
        }
    }

    /// <summary>
    /// A leg lifting off clears its flag, so a bounce does not count toward success.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        leg = col.collider.name;
        if (leg == "leg1")
        {
            leg1 = false;
        }

        if (leg == "leg2")
        {
            leg2 = false;
        }

        if (leg == "leg3")
        {
            leg3 = false;
        }

        if (leg == "leg4")
        {
            leg4 = false;
        }
    }

    void DestroyLeg(Collision col)
    {
        once = once + 1;
        // Example: a leg meeting the deck at 10 relative speed breaks off and falls free on its
        // own Rigidbody; at 6 only its flag is set.
        if (col.relativeVelocity.magnitude > 8.0f)
        {
            this.col = col;
            seconds = 5f;
            col.collider.gameObject.transform.parent = null;
            col.collider.gameObject.AddComponent<Rigidbody>().mass = 10.0f;
            Audio.PlayOneShot(explosionAudio);
            // A hard hit after a soft first touch breaks the leg without a failure, since once is
            // then above 1.
            if (once == 1)
            {
                gameOver = true;
            }

        }
    }
}
