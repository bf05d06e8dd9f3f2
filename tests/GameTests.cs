/*
 * Plays whole rounds through Host in one process and checks what comes out: the console lines
 * captured for each test, the success and failure counts saved in PlayerPrefs, and the state of
 * the scene's objects. Counts are measured against the values read when the test object is made,
 * since the prefs file lasts from run to run. Round sets up an easy round with the rocket placed
 * at a chosen height and speed, optionally on an existing host. Hold presses a button, waits, then
 * sends its Release. The tests chain these into landings, crashes and splashes.
 */
using System;
using System.IO;
using System.Linq;
using DigitalRuby.PyroParticles;
using UnityEngine;
using Xunit;

// The scripts keep static state: one class, so that xunit runs the tests one after another
public class GameTests
{
    StringWriter output = new StringWriter();
    /// <summary>
    /// Read when the test object is made, before the test saves anything.
    /// </summary>
    int successes = PlayerPrefs.GetInt("Successes");
    int failures = PlayerPrefs.GetInt("Failures");

    /// <summary>
    /// The console is redirected before any host is built, and xunit builds this class anew for
    /// each test, so Printed holds only this test's lines.
    /// </summary>
    public GameTests() => Console.SetOut(output);

    string Printed => output.ToString();

    // Successes and failures saved since the test began
    string Counted => PlayerPrefs.GetInt("Successes") - successes + "/" + (PlayerPrefs.GetInt("Failures") - failures);

    static Host Round(string difficulty)
    {
        Host host = new Host();
        host.Press(difficulty);
        // One frame loads any scene the press asked for.
        host.Frame();
        return host;
    }

    // An easy round with the rocket set upright at (x, y, 0), falling at that speed
    static Host Round(float x, float y, float speed, Host host = null)
    {
        host ??= Round("Easy");
        host.rocket.transform.position = new Vector3(x, y, 0);
        // The identity rotation sets the rocket upright, whatever tilt the difficulty gave it.
        host.rocket.transform.rotation = System.Numerics.Quaternion.Identity;
        host.rocket.GetComponent<Rigidbody>().velocity = new Vector3(0, -speed, 0);
        return host;
    }

    static void Hold(Host host, string button, float seconds)
    {
        host.Press(button);
        host.Wait(seconds);
        host.Press(button + "Release");
    }

    [Fact]
    public void TitleAsksForTheBanner()
    {
        Assert.Equal("title", new Host().level);
        Assert.Contains("ad banner", Printed);
    }

    [Fact]
    public void DifficultyPlacesTheRocket()
    {
        GameObject easy = Round("Easy").rocket;
        Assert.False(easy.GetComponent<Rocket>().front.enabled);
        Assert.Equal(0, easy.transform.position.z);
        GameObject hard = Round("Hard").rocket;
        Assert.True(hard.GetComponent<Rocket>().front.enabled);
        Assert.InRange(hard.transform.position.z, -5, 4);
        // W is the cosine of half the tilt, so W at least cos(1.75 degrees) keeps the tilt within
        // 3.5 degrees.
        Assert.InRange(hard.transform.rotation.W, Math.Cos(3.5 * Math.PI / 360), 1);
    }

    [Fact]
    public void ThrottlePushesUntilTheTankIsEmpty()
    {
        Host host = Round(0, 20, 0);
        host.Press("Throttle");
        host.Wait(1);
        Assert.Contains("spawned thrustFire\nsound throttle\n", Printed);
        Assert.InRange(Rocket.vel, 10, 13);
        Assert.InRange(GUI.drawn["fuel"].width, 114, 116);
        host.Wait(23.1f);
        Assert.False(Rocket.throttleEngaged);
        Assert.Contains("sound stopped", Printed);
        float speed = Rocket.vel;
        Hold(host, "Throttle", 1);
        // thrustFire was spawned once; throttling with the empty tank spawns nothing.
        Assert.Single(Printed.Split("spawned").Skip(1));
        // With no push, one second of gravity takes 9.81 off the velocity.
        Assert.InRange(Rocket.vel, speed - 10, speed - 9.5f);
    }

    [Fact]
    public void SteeringCarriesTheRocketSideways()
    {
        Host host = Round(0, 20, 0);
        Hold(host, "LeftSteer", 0.2f);
        Hold(host, "FrontSteer", 0.2f);
        Hold(host, "Throttle", 0.5f);
        Assert.True(host.rocket.transform.position.x < -0.5f && host.rocket.transform.position.z > 0.5f);
    }

    [Fact]
    public void LandingCountsASuccess_NotWhileLegsLiftOff_AndTheSeaNothingOnceTheRoundHasEnded()
    {
        Host host = Round(0, 2.01f, 1);
        Hold(host, "Throttle", 0.3f);
        Assert.Equal("0/0", Counted);
        host.Wait(1.5f);
        Assert.Equal("1/0", Counted);
        Assert.Equal("Score: " + (successes + 1) + "/" + failures, host.boat.GetComponent<LandingBoat>().Score.text);
        Assert.False(host.boat.GetComponent<LandingBoat>().canvas.enabled);
        Assert.Contains("sound cheer", Printed);
        Hold(host, "Throttle", 0.1f);
        // On the same host, x = 20 is past the deck's half-width of 8, so the rocket comes down in
        // the sea after the round has ended.
        Round(20, 1, 2, host);
        host.Wait(LandingBoat.seconds);
        Assert.Equal("1/0", Counted);
        Assert.Contains("ad interstitial", Printed);
        Assert.True(host.rocket.transform.position.y > 25);
    }

    [Fact]
    public void HardLandingOrTheBodyOnTheBoatCountsOneFailure()
    {
        // The rocket reaches the deck 2 m below at about 11.8 m/s.
        Host host = Round(0, 4, 10);
        host.Wait(0.5f);
        Assert.Equal("0/1", Counted);
        Assert.Null(host.legs[0].transform.parent);
        Assert.Equal(10, host.legs[3].GetComponent<Rigidbody>().mass);
        Assert.Contains("sound explosion\nspawned explosion\nspawned fire", Printed);
        Assert.False(host.boat.GetComponent<LandingBoat>().canvas.enabled);
        Hold(host, "Throttle", 0.3f);
        host.Wait(5);
        Round(0, 2.5f, 1, host);
        // With every leg detached, Attached is empty and Physics sends the body's own collision.
        foreach (GameObject leg in host.legs)
        {
            leg.transform.parent = null;
        }
        host.Wait(0.5f);
        Assert.Equal("0/2", Counted);
    }

    [Fact]
    public void LegInTheSeaSinksTheRocket_TheNextRoundShowsTheSavedScore()
    {
        // x = 20 puts the rocket past the deck, over the sea.
        Host host = Round(20, 1, 2);
        host.Wait(1);
        Assert.Equal("0/1", Counted);
        Assert.Contains("sound splash", Printed);
        // Below -1 means the sea's collider no longer holds it, as Physics keeps the rocket at 0
        // only while that collider is on.
        Assert.True(host.rocket.transform.position.y < -1);
        host.Wait(2.5f);
        Assert.True(host.rocket.transform.position.y > 25);
        Assert.Equal("Score: " + successes + "/" + (failures + 1), host.boat.GetComponent<LandingBoat>().Score.text);
    }

    [Fact]
    public void PauseGoesToTheTitleWithTheRoundsAd()
    {
        Host host = Round("Easy");
        host.Press("Pause");
        host.Frame();
        Assert.Equal("title", host.level);
        Assert.Contains("ad interstitial", Printed);
    }

    [Fact]
    public void EffectsReportTheirCollisions()
    {
        // Both effect scripts sit on one object and are driven only through ICollisionHandler; the
        // projectile reports the contact point's height, the swarm the object hit.
        GameObject meteor = new GameObject("meteor");
        FireProjectileScript projectile = meteor.AddComponent<FireProjectileScript>();
        MeteorSwarmScript swarm = meteor.AddComponent<MeteorSwarmScript>();
        object reported = null;
        projectile.CollisionDelegate = (script, pos) => reported = (script, pos.y);
        swarm.CollisionDelegate = (script, hit) => reported = (script, hit);
        ((ICollisionHandler)projectile).HandleCollision(meteor, new Collision { contacts = new[] { new ContactPoint { point = new Vector3(0, 2, 0) } } });
        Assert.Equal((projectile, 2f), reported);
        ((ICollisionHandler)swarm).HandleCollision(meteor, null);
        Assert.Equal((swarm, meteor), reported);
    }
}
