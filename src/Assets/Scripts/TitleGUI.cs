/*
 * Title buttons: the static hard survives the scene load and is read by Rocket.Start; onPause
 * returns to the title.
 */
using UnityEngine;
using UnityEngine.UI;


public class TitleGUI : MonoBehaviour
{

    public static bool hard = false;

    // Use this for initialization
    void Start()
    {
        AdManager.Instance.showBanner();
    }


    public void onEasy()
    {
        hard = false;
        Application.LoadLevel("game");
    }

    public void onHard()
    {
        hard = true;
        Application.LoadLevel("game");
    }

    public void onPause()
    {
        Application.LoadLevel("title");
        AdManager.Instance.showInterstitial();
    }
}
