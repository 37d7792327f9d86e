// The start: does the host's part, loading one scene with all six scripts and playing it.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

// Builds one scene of a turret and its target, a player with a camera, a car, a sign with a
// message panel and a ball, then plays 31 frames of a tenth of a second each, printing their state
// every ten frames. Objects join the engine's list as they are made, and each frame runs their
// scripts in that order. Input for a frame is set just before it, since the frame loop empties
// axes and clicks afterwards.
GameObject turret = new GameObject("turret");
turret.transform.position = new Vector3(10, 0, 0);
turret.AddComponent<TurretRotation>();
TurretDetection detection = turret.AddComponent<TurretDetection>();
detection.lineRenderer = turret.AddComponent<LineRenderer>();
// 1 << 6 is 64, the mask for layer 6, which the target is put on.
detection.targetLayer = 1 << 6;
GameObject target = new GameObject("target") { layer = 6 };
target.transform.position = new Vector3(11.7f, 0, 3.6f);
target.AddComponent<SphereCollider>().radius = 1;
Material targetMaterial = target.AddComponent<MeshRenderer>().material;
detection.target = target.transform;

GameObject player = new GameObject("player") { tag = "Player", layer = 7 };
player.AddComponent<SphereCollider>();
PlayerInput input = player.AddComponent<PlayerInput>();
input.actions["Move"] = new InputAction { value = new Vector2(0, 1) };
input.actions["Move1"] = new InputAction();
input.actions["Move2"] = new InputAction();

GameObject camera = new GameObject("camera") { tag = "MainCamera" };
camera.transform.position = new Vector3(0, 1, -2);
// cam is a non-public instance field of Movimiento, so the player's camera is set through
// reflection before any frame runs.
typeof(Movimiento).GetField("cam", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(player.AddComponent<Movimiento>(), camera.AddComponent<Camera>());
camera.AddComponent<CameraRaycast>();

GameObject car = new GameObject("car");
car.transform.position = new Vector3(4, 0, 20);
car.AddComponent<CarController>();

RaycastMensaje sign = new GameObject("sign").AddComponent<RaycastMensaje>();
sign.transform.position = new Vector3(-5, 0, 5);
sign.transform.localEulerAngles = new Vector3(0, 90, 0);
sign.panelMensaje = new GameObject("panel");
sign.textoUI = sign.panelMensaje.AddComponent<TextMeshProUGUI>();
sign.mensajeTexto = "Cuidado: cruce";
sign.distanciaDeteccion = 10;
// 1 << 7 is 128, the mask for the player's layer 7.
sign.layerObjetivo = 1 << 7;

GameObject ball = new GameObject("ball");
ball.transform.position = new Vector3(0, 1, 3);
ball.AddComponent<SphereCollider>();
Material ballMaterial = ball.AddComponent<MeshRenderer>().material;
// The screen's centre, (400, 300) here, gives a ray straight along the camera's forward.
Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

for (int frame = 0; frame <= 30; frame++)
{
    Input.axes["Mouse X"] = 0.5f;
    Input.axes["Mouse Y"] = 0.2f;
    if (frame == 2)
    {
        Input.mouseButtonsDown.Add(0);
    }
    Engine.Frame(0.1f);
    if (frame % 10 == 0)
    {
        Console.WriteLine($"t={frame / 10}s player {player.transform.position} forward {player.transform.forward}, camera forward {camera.transform.forward}, car {car.transform.position}");
        Console.WriteLine($"  turret forward {turret.transform.forward}, target {targetMaterial.color}, panel shown {sign.panelMensaje.activeSelf} \"{sign.textoUI.text}\", ball {ballMaterial.color}");
    }
}
