using UnityEngine;

/// <summary>
/// Sweeps the turret around Y at a fixed 25 degrees per second, so one full turn takes about 14.4
/// seconds.
/// </summary>
public class TurretRotation : MonoBehaviour
{
    // Velocidad de rotación en grados por segundo
    private float rotationSpeed = 25f;

    // Update se llama una vez por frame
    void Update()
    {
        // Rotar la torreta en el eje Y
        transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));
    }
}
