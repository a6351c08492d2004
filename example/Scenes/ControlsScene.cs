/*
 * Builds the joystick example: a rotating camera rig, a Dpad whose four zones feed the Horizontal
 * and Vertical axes, an accelerometer axis, and three controlled objects. A Readout text prints
 * the axes and those objects' positions. Build creates everything first and sets the Readout's
 * transforms last.
 */
using CnControls;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Copy._2D;

/// <summary>
/// The joystick examples: a Dpad with four zones, the tilt axis, and the controllers they drive.
/// </summary>
public static class ControlsScene
{
    // The renderer's stand-in for this scene: the axes and where the controlled objects are.
    public class Readout : MonoBehaviour
    {
        public Transform origin, third, fourWay, platformer;

        /// <summary>
        /// LateUpdate runs after every Update of the frame, so the text shows positions after the
        /// controllers have moved; the four transforms must be set before the first frame.
        /// </summary>
        void LateUpdate()
        {
            GetComponent<Text>().text = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "H={0:0.##} V={1:0.##} camera={2:0.#} third=({3:0.##},{4:0.##}) fourway=({5:0.##},{6:0.##}) platformer=({7:0.##},{8:0.##})",
                CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"), origin.eulerAngles.y,
                third.position.x, third.position.z, fourWay.position.x, fourWay.position.z,
                platformer.position.x, platformer.position.y);
        }
    }

    public static void Register()
    {
        Host.RegisterScene("Controls", Build);
    }

    /// <summary>
    /// Each zone is a 100 by 100 square inside the 300 by 300 Dpad, offset 100 from the centre.
    /// With the default centred anchor and pivot, DpadLeft at (-100, 0) covers x from -150 to -50.
    /// Its multiplier of -1 or 1 gives the axis its sign.
    /// </summary>
    static DpadAxis Zone(string name, Transform dpad, string axis, float value, float x, float y)
    {
        DpadAxis zone = Make.AddUI<DpadAxis>(name, dpad);
        zone.AxisName = axis;
        zone.AxisMultiplier = value;
        RectTransform rt = (RectTransform)zone.transform;
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(100, 100);
        return zone;
    }

    static void Build()
    {
        RotateCamera rotate = Make.Add<RotateCamera>("CameraOrigin");
        // The rig rotates its own transform and the camera is its child, so turning the origin
        // swings the camera around it.
        rotate.OriginTransform = rotate.transform;
        GameObject cam = Make.Obj("MainCamera", rotate.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // Looking down at the ground, so the Vertical axis drives the third-person controller forward.
        cam.transform.localPosition = new Vector3(0, 10, -10);
        // From (0, 10, -10), a 45 degree pitch points the camera straight at the origin.
        cam.transform.localRotation = Quaternion.Euler(45, 0, 0);

        Transform ui = Make.UI("ControlsUI").transform;
        Dpad dpad = Make.AddUI<Dpad>("Dpad", ui);
        ((RectTransform)dpad.transform).sizeDelta = new Vector2(300, 300);
        dpad.DpadAxis = new[]
        {
            Zone("DpadLeft", dpad.transform, "Horizontal", -1, -100, 0),
            Zone("DpadRight", dpad.transform, "Horizontal", 1, 100, 0),
            Zone("DpadUp", dpad.transform, "Vertical", 1, 0, 100),
            Zone("DpadDown", dpad.transform, "Vertical", -1, 0, -100),
        };
        Make.AddUI<AccelerometerAxis>("Accelerometer", ui);
        Readout readout = Make.Text("Readout", ui).gameObject.AddComponent<Readout>();

        ThidPersonExampleController third = Make.Add<ThidPersonExampleController>("ThirdPerson");
        FourWayController fourWay = Make.Add<FourWayController>("FourWay");
        GameObject platformer = Make.Obj("Platformer");
        platformer.tag = "Player";
        platformer.AddComponent<Collider2D>();
        platformer.AddComponent<Platformer2DUserControl>();
        Make.Add<Restarter>("Restarter").gameObject.AddComponent<Collider2D>().isTrigger = true;

        readout.origin = rotate.transform;
        readout.third = third.transform;
        readout.fourWay = fourWay.transform;
        readout.platformer = platformer.transform;
    }
}
