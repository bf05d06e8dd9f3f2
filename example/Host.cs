// A plain stand-in for the Unity player: it builds the scenes in code, runs the frames with plain physics
// for the rocket, and takes each line of input as a button press ("wait S": S seconds pass).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// 0.02 s a frame, 50 frames a second: wait 1.5 runs 75 frames.
    /// </summary>
    const float step = 0.02f;

    public string level;
    /// <summary>
    /// Set by Load for the game scene; a null rocket makes Frame skip physics and Wait print only
    /// the level.
    /// </summary>
    public GameObject boat, sea, rocket;
    public GameObject[] legs;
    List<GameObject> scene = new List<GameObject>();
    /// <summary>
    /// The surface the rocket rests on after landing, or null in flight.
    /// </summary>
    GameObject ground;

    public Host()
    {
        // Loading at once, a new host is in the title scene before any frame runs.
        Application.LoadLevel("title");
        Load();
    }

    public static void Main()
    {
        Host host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("wait "))
            {
                host.Wait(float.Parse(line.Substring(5)));
            }
            else
            {
                host.Press(line);
            }
        }
    }

    // A press on the UI button of that name, sent to every script of the scene
    public void Press(string button) => Send("on" + button);

    public void Wait(float seconds)
    {
        // The count is rounded: 0.3 s runs 15 frames.
        for (int i = 0; i < Math.Round(seconds / step); i++)
        {
            Frame();
        }
        Vector3 p = rocket?.transform.position ?? new Vector3();
        Console.WriteLine(rocket == null ? level : $"{level}: rocket at {p.x:0.0} {p.y:0.0} {p.z:0.0}, speed {Rocket.vel:0.0}, fuel {GUI.drawn["fuel"].width:0}, {boat.GetComponent<LandingBoat>().Score.text}");
    }

    public void Frame()
    {
        // A scene asked for in the last frame loads before any message goes out.
        if (Application.levelToLoad != null)
        {
            Load();
        }
        if (rocket != null)
        {
            Send("FixedUpdate");
            Physics();
        }
        Send("Update");
        // The keys are copied, so a routine started during this loop first steps in the next
        // frame.
        foreach (var routine in MonoBehaviour.coroutines.Keys.ToList())
        {
            // A routine moves on only once its wait has counted down to zero.
            if ((MonoBehaviour.coroutines[routine] -= step) <= 0 && routine.MoveNext())
            {
                // WaitForSeconds(1) sets a wait of 1 s, about 50 frames; any other yield resumes
                // the routine next frame.
                MonoBehaviour.coroutines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            }
        }
        Send("OnGUI");
    }

    void Send(string message)
    {
        foreach (GameObject o in scene)
        {
            o.SendMessage(message);
        }
    }

    // The scene asked for, as the Unity scene holds it; the old scene goes with its coroutines
    void Load()
    {
        level = Application.levelToLoad;
        Application.levelToLoad = null;
        MonoBehaviour.coroutines.Clear();
        scene.Clear();
        rocket = ground = null;
        Add("TitleGUI").AddComponent<TitleGUI>();
        if (level == "game")
        {
            boat = Add("Boat");
            LandingBoat landing = boat.AddComponent<LandingBoat>();
            boat.AddComponent<AudioSource>();
            // Parts made here stay out of the scene list, so Send never reaches them.
            landing.Score = Part<Text>("Score");
            landing.canvas = Part<Canvas>("Canvas");
            landing.explosion = new GameObject("explosion");
            landing.fire = new GameObject("fire");
            landing.explosionSite = new GameObject("explosionSite");
            landing.explosionAudio = Clip("explosion");
            landing.cheerAudio = Clip("cheer");
            sea = Add("Sea");
            sea.AddComponent<Sea>().splashAudio = Clip("splash");
            sea.AddComponent<BoxCollider>();
            sea.AddComponent<AudioSource>();
            rocket = Add("Rocket");
            Rocket script = rocket.AddComponent<Rocket>();
            rocket.AddComponent<Rigidbody>().mass = 100;
            rocket.AddComponent<AudioSource>();
            rocket.AddComponent<BoxCollider>();
            // Attached reads each leg's parent link to know which legs still count.
            legs = new[] { "leg1", "leg2", "leg3", "leg4" }.Select(name => new GameObject(name) { transform = { parent = rocket.transform } }).ToArray();
            foreach (GameObject leg in legs)
            {
                leg.AddComponent<BoxCollider>();
            }
            script.backfuel = new Texture2D { name = "backfuel" };
            script.fuel = new Texture2D { name = "fuel" };
            script.throttleAudio = Clip("throttle");
            script.explosionSite = new GameObject("thrustSite");
            script.thrustFire = new GameObject("thrustFire");
            script.back = Part<Image>("back");
            script.front = Part<Image>("front");
            script.backtxt = Part<Text>("backtxt");
            script.fronttxt = Part<Text>("fronttxt");
        }
        Send("Start");
    }

    GameObject Add(string name)
    {
        scene.Add(new GameObject(name));
        return scene.Last();
    }

    static T Part<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    // Gravity and the rocket's own force and torque; the deck is 16 square at height 2, the sea at 0 while its collider is on
    void Physics()
    {
        Rigidbody rb = rocket.GetComponent<Rigidbody>();
        Transform t = rocket.transform;
        // Torque over mass is used as a turn rate, not an acceleration: (0,0,100) on mass 100
        // turns 0.02 rad, about 1.15 degrees, a frame, and the turn stops with the torque.
        t.Rotate(rb.torque * (step * 180 / (float)Math.PI / rb.mass));
        // Force is in the rocket's own axes; upright, (0,1500,0) on mass 100 gives 15 - 9.81 =
        // 5.19 up.
        Vector3 acceleration = t.TransformDirection(rb.force) * (1 / rb.mass) + new Vector3(0, -9.81f, 0);
        // Scripts must add force again every FixedUpdate.
        rb.force = rb.torque = new Vector3();
        if (ground != null)
        {
            // Resting, the rocket stays put unless the net push is upward; any sideways push is
            // lost.
            if (acceleration.y <= 0)
            {
                return;
            }
            Touch(ground, "OnCollisionExit", Attached());
            ground = null;
        }
        rb.velocity += acceleration * step;
        t.position += rb.velocity * step;
        Vector3 p = t.position;
        // Within 8 of the centre in x and z at height 2 or below is the deck, so (3, 1.5, 0) is on
        // the boat; elsewhere, height 0 or below is the sea while its collider is on.
        GameObject below = Math.Abs(p.x) <= 8 && Math.Abs(p.z) <= 8 && p.y <= 2 ? boat : p.y <= 0 && sea.GetComponent<BoxCollider>().enabled ? sea : null;
        if (below == null)
        {
            return;
        }
        // Legs report the velocity before the stop below, which is the speed of impact.
        Touch(below, "OnCollisionEnter", Attached());
        // A rocket whose legs broke off comes down on its body
        if (Attached().Length == 0)
        {
            // Attached is read after the leg messages, so legs broken off by them already count.
            Touch(below, "OnCollisionEnter", new[] { rocket });
        }
        // The collider is read after the messages too, so a handler that turns the sea's collider
        // off lets the rocket sink.
        if (below == boat || sea.GetComponent<BoxCollider>().enabled)
        {
            rb.velocity = new Vector3();
            t.position = new Vector3(p.x, below == boat ? 2 : 0, p.z);
            ground = below;
        }
    }

    GameObject[] Attached() => legs.Where(leg => leg.transform.parent == rocket.transform).ToArray();

    void Touch(GameObject surface, string message, GameObject[] parts)
    {
        foreach (GameObject part in parts)
        {
            surface.SendMessage(message, new Collision { collider = part.GetComponent<BoxCollider>(), relativeVelocity = rocket.GetComponent<Rigidbody>().velocity });
        }
    }
}
