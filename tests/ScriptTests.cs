/*
 * Checks each of the six scripts on the engine under stubs: every test builds a small scene with
 * Spawn, plays whole frames of a quarter second with Play, and asserts on positions, directions,
 * colours, panel text or logged errors. Input set by a test lasts only for the next frame, because
 * the frame loop clears axes and clicks after it, while mousePosition keeps its value.
 */
using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// One class, so that the tests run one after another, each on a scene of its own.
public class ScriptTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts on an empty scene with
    /// Time.time at zero.
    /// </summary>
    public ScriptTests() => Engine.Clear();

    /// <summary>
    /// Puts an object on the z axis; with sphere set it also gets a collider of radius 0.5 and a
    /// renderer whose material starts white.
    /// </summary>
    static GameObject Spawn(float z, int layer = 0, bool sphere = false)
    {
        GameObject o = new GameObject("object") { layer = layer };
        o.transform.position = new Vector3(0, 0, z);
        if (sphere)
        {
            o.AddComponent<SphereCollider>();
            o.AddComponent<MeshRenderer>();
        }
        return o;
    }

    static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(0.25f);
        }
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");

    [Fact]
    public void TurretRotationSweepsAboutY()
    {
        GameObject turret = Spawn(0);
        turret.AddComponent<TurretRotation>();
        // Eight frames of 0.25 s are 2 s; the expected forward is z turned 50 degrees about y,
        // about (0.77, 0, 0.64).
        Play(8);
        Near(new Vector3(MathF.Sin(50 * MathF.PI / 180), 0, MathF.Cos(50 * MathF.PI / 180)), turret.transform.forward);
    }

    [Fact]
    public void TurretDetectionRecoloursItsTargetWhileSeen()
    {
        GameObject target = Spawn(5, 3, true);
        TurretDetection turret = Spawn(0).AddComponent<TurretDetection>();
        LineRenderer line = turret.lineRenderer = turret.gameObject.AddComponent<LineRenderer>();
        turret.target = target.transform;
        turret.targetLayer = 1 << 3;
        Material material = target.GetComponent<MeshRenderer>().material;
        Play(1);
        Color seen = material.color;
        Assert.NotEqual(Color.red, seen);
        Assert.NotEqual(Color.white, seen);
        // The colour set in the first frame must hold while the target stays at z = 5.
        Play(3);
        Assert.Equal(seen, material.color);
        // At x = 5 the target is off the z axis; the colour must go back to white and the line
        // must run red, 0.1 wide, from the turret to 10 units along z.
        target.transform.position = new Vector3(5, 0, 0);
        Play(1);
        Assert.Equal(Color.white, material.color);
        Assert.Equal((Color.red, Color.red, 0.1f, 0.1f), (line.startColor, line.endColor, line.startWidth, line.endWidth));
        Near(new Vector3(0, 0, 0), line.GetPosition(0));
        Near(new Vector3(0, 0, 10), line.GetPosition(1));
    }

    [Fact]
    public void TurretDetectionLogsWhatIsMissingAndPlaysOn()
    {
        StringWriter errors = new StringWriter();
        TextWriter standardError = Console.Error;
        // Debug.LogError writes to Console.Error here, so swapping in a StringWriter captures what
        // the script logs.
        Console.SetError(errors);
        Spawn(0).AddComponent<TurretDetection>();
        Spawn(5, 0, true);
        Play(3);
        Console.SetError(standardError);
        Assert.Contains("'target'", errors.ToString());
        Assert.Contains("LineRenderer", errors.ToString());
    }

    [Fact]
    public void CarMovesOnWhilePlayerInRange()
    {
        CarController car = Spawn(0).AddComponent<CarController>();
        // The player stands 3 units behind the car; after 1.25 s the car should be at z = 5, and
        // after 0.5 s more at z = 6.25.
        Spawn(-3, 0, true).tag = "Player";
        Play(5);
        Near(new Vector3(0, 0, 5), car.transform.position);
        Play(2);
        Near(new Vector3(0, 0, 6.25f), car.transform.position);
    }

    [Fact]
    public void CarIgnoresUntaggedAndStopsWhenPlayerLeaves()
    {
        CarController car = Spawn(0).AddComponent<CarController>();
        GameObject other = Spawn(-3, 0, true);
        Play(3);
        Near(new Vector3(0, 0, 0), car.transform.position);
        // Only once it is tagged Player does the same object start the car, which should then
        // reach z = 2.5 in 0.75 s.
        other.tag = "Player";
        Play(3);
        Near(new Vector3(0, 0, 2.5f), car.transform.position);
        other.transform.position = new Vector3(0, 0, 100);
        Play(4);
        Near(new Vector3(0, 0, 2.5f), car.transform.position);
    }

    [Fact]
    public void RaycastMensajeShowsPanelOnlyForItsLayerInRange()
    {
        RaycastMensaje sign = Spawn(0).AddComponent<RaycastMensaje>();
        sign.panelMensaje = new GameObject("panel");
        sign.textoUI = sign.panelMensaje.AddComponent<TextMeshProUGUI>();
        sign.mensajeTexto = "Cuidado";
        sign.layerObjetivo = 1 << 8;
        GameObject walker = Spawn(3, 8, true);
        Play(1);
        Assert.True(sign.panelMensaje.activeSelf);
        Assert.Equal("Cuidado", sign.textoUI.text);
        walker.layer = 2;
        Play(1);
        Assert.False(sign.panelMensaje.activeSelf);
        walker.layer = 8;
        // Back on layer 8 but 6 units ahead, the walker must not show the panel at the sign's
        // default detection distance.
        walker.transform.position = new Vector3(0, 0, 6);
        Play(1);
        Assert.False(sign.panelMensaje.activeSelf);
    }

    [Fact]
    public void CameraRaycastPaintsTheClickedObjectGreen()
    {
        GameObject camera = Spawn(0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraRaycast>();
        Material material = Spawn(10, 0, true).GetComponent<MeshRenderer>().material;
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Play(1);
        Assert.Equal(Color.white, material.color);
        // Pixel (0, 0) gives the view direction (-0.77, -0.58, 1), from tan 30 degrees times 4/3
        // and tan 30 degrees, which passes about 7.7 units left of and 5.8 below the sphere at z =
        // 10.
        Input.mousePosition = new Vector3(0, 0, 0);
        Input.mouseButtonsDown.Add(0);
        Play(1);
        Assert.Equal(Color.white, material.color);
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        Input.mouseButtonsDown.Add(0);
        Play(1);
        Assert.Equal(Color.green, material.color);
    }

    static (GameObject player, PlayerInput input, GameObject camera) Player()
    {
        GameObject player = Spawn(0), camera = Spawn(0);
        PlayerInput input = player.AddComponent<PlayerInput>();
        foreach (string action in new[] { "Move", "Move1", "Move2" })
        {
            // With no value set, ReadValue on an action gives a zero Vector2.
            input.actions[action] = new InputAction();
        }
        typeof(Movimiento).GetField("cam", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player.AddComponent<Movimiento>(), camera.AddComponent<Camera>());
        return (player, input, camera);
    }

    [Fact]
    public void MovimientoWalksForward()
    {
        var (player, input, _) = Player();
        input.actions["Move"].value = new Vector2(0, 1);
        Play(4);
        Near(new Vector3(0, 0, 5), player.transform.position);
    }

    [Fact]
    public void MovimientoClampsInputAndTurnsWithTheMouse()
    {
        var (player, input, camera) = Player();
        input.actions["Move"].value = new Vector2(0, 1);
        input.actions["Move1"].value = new Vector2(1, 0);
        Play(4);
        // With Move and Move1 both set, the distance after 1 s must still be 5, to three decimals.
        Assert.Equal(5, player.transform.position.magnitude, 3);
        Input.axes["Mouse X"] = 45;
        Play(1);
        // One frame of Mouse X at 45 must turn the player 90 degrees, from +z to +x.
        Near(new Vector3(1, 0, 0), player.transform.forward);
        Input.axes["Mouse Y"] = -100;
        Play(1);
        // Forward (0, -0.87, 0.5) is 60 degrees below level; the same limit is expected upwards
        // with Mouse Y at 100.
        Near(new Vector3(0, -MathF.Sin(MathF.PI / 3), 0.5f), camera.transform.forward);
        Input.axes["Mouse Y"] = 100;
        Play(1);
        Near(new Vector3(0, MathF.Sin(MathF.PI / 3), 0.5f), camera.transform.forward);
    }
}
