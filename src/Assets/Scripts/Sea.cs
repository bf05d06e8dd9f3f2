/*
 * Reports a leg touching the water to LandingBoat as a sink, unless block shows the outcome is
 * decided.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sea : MonoBehaviour
{

    private string leg;
    public AudioClip splashAudio;
    AudioSource Audio;

    // Use this for initialization
    void Start()
    {
        Audio = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision col)
    {
        if (LandingBoat.block == false)
        {
            leg = col.collider.name;
            print(leg);
            if (leg == "leg1" || leg == "leg2" || leg == "leg3" || leg == "leg4")
            {
                Audio.PlayOneShot(splashAudio);
                // Disabling the collider makes the splash fire once; seconds 3 shortens the reload
                // delay.
                gameObject.GetComponent<BoxCollider>().enabled = false;
                LandingBoat.sink = true;
                LandingBoat.seconds = 3;
            }
        }
    }
}
