/*
 * Each test starts a scene by name, feeds it scripted commands through Do (press, release, tilt,
 * key, click, wait) or direct Host calls, and then checks either the Screen text or the state of
 * objects found with Example.Find. The first three tests cover the Controls scene: Dpad and tilt
 * axes, the controllers that follow them, and jumping while paused. The last test covers the props
 * in the ingame scene.
 */
using System;
using UnityEngine;
using Xunit;

public class ControlsTests : SceneTest
{
    /// <summary>
    /// Rounds each channel and leaves out alpha, so a colour caught partway through a fade still
    /// compares as whole values; for example, (0.97, 0.02, 0) gives "1 0 0".
    /// </summary>
    static string Rgb(Color c) => Math.Round(c.r) + " " + Math.Round(c.g) + " " + Math.Round(c.b);

    [Fact]
    public void DpadZonesHoldTheirAxesPerPointerAndTiltAddsItsAxis()
    {
        Start("Controls");
        Do("press Dpad 50 50");
        // This releases pointer id 1 at the origin. The next assertion still expects H=1 V=1, so a
        // release from a different pointer must leave the Dpad press in place.
        Host.PointerUp(Example.Find("Dpad"), Vector2.zero, 1);
        Host.Frame();
        Assert.Contains("H=1 V=1 ", Screen);
        // With the Dpad released, a tilt of 0.3 on its own must give H=0.6 and V=0.
        Do("release Dpad 0 0", "tilt 0.3");
        Assert.Contains("H=0.6 V=0 ", Screen);
        // Deactivating the Accelerometer object must remove the tilt's share, so both axes return
        // to 0 after one frame.
        Example.Find("Accelerometer").SetActive(false);
        Host.Frame();
        Assert.Contains("H=0 V=0 ", Screen);
    }

    [Fact]
    public void ControllersFollowTheAxesJumpAndRestart()
    {
        Start("Controls");
        Do("press Dpad 50 50", "wait 1");
        Assert.Contains("camera=15.3 third=(9.02,4.69) fourway=(0.14,1.01) platformer=(10.2,0)", Screen);
        Do("release Dpad 0 0", "key Space", "wait 0.2");
        // After Space and 0.2 seconds, the platformer keeps its x of 10.2 and gains height.
        Assert.Contains("platformer=(10.2,1.16)", Screen);
        Do("enter Restarter Platformer");
        Assert.Contains("H=0 V=0 camera=0 third=(0,0) fourway=(0,0) platformer=(0,0)", Screen);
    }

    [Fact]
    public void JumpPressedWhilePausedWaitsForThePhysicsStep()
    {
        Start("Controls");
        // The jump key is pressed while time is stopped. The check after unpausing only needs the
        // platformer to have left (0,0).
        Time.timeScale = 0;
        Do("key Space", "wait 0.1");
        Time.timeScale = 1;
        Do("wait 0.1");
        Assert.DoesNotContain("platformer=(0,0)", Screen);
    }

    [Fact]
    public void PropsFollowVisibilityCycleColoursPulseExpireSwapAndDressTheTruck()
    {
        Start("ingame");
        Projector lamp = Example.Find("LampProjector").GetComponent<Projector>();
        Light light = Example.Find("PartyLight").GetComponent<Light>();
        Do("click Lamp OnBecameVisible");
        Assert.True(lamp.enabled);
        Do("click Lamp OnBecameInvisible");
        Assert.False(lamp.enabled);
        Do("wait 0.46");
        Assert.Equal("1 0 0", Rgb(light.color));
        Do("wait 0.3");
        // Reading material gives the renderer its own copy. Precision 1 compares after rounding to
        // one decimal place, so a red value of 0.46 passes.
        Assert.Equal(0.5, Example.Find("PaiSign").GetComponent<Renderer>().material.color.r, 1);
        Do("wait 0.7");
        Assert.Equal("0 0 1", Rgb(light.color));
        Do("wait 0.5");
        Assert.Equal("0 1 0", Rgb(light.color));
        Assert.Contains("\n  Smoke\n", Screen);
        Do("wait 3.1");
        Assert.DoesNotContain("Smoke", Screen);
        Assert.DoesNotContain("BarrierSpot", Screen);
        Assert.Equal("Props", Example.Find("Barrier(Clone)").transform.parent.name);
        RandomPartyBus bus = Example.Find("PartyTruck").GetComponent<RandomPartyBus>();
        // The textures must come from four body variants and four wheel variants.
        Assert.Matches("^truck_00_0[1-4] truck_wheel0[1-4]$", bus.body.mainTexture.name + " " + bus.wheel.mainTexture.name);
        RCCCarControllerV2 car = bus.GetComponent<RCCCarControllerV2>();
        // The tuple compares steerAngle and maxspeed in one assertion.
        Assert.Equal((30f, 50f), (car.steerAngle, car.maxspeed));
    }
}
