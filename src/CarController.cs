/*
 * Each frame the car looks for any collider tagged "Player" inside a sphere of radius
 * detectionRange around itself. When a player first appears, a coroutine moves the car forward in
 * steps of moveDistance, one after another, for as long as the player stays detected. When no
 * player is found, Update clears the flags and stops all coroutines on this component, so a step
 * can end partway. Update and the coroutine share hasDetectedPlayer and isMoving.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    // Rango de detección del carro
    public float detectionRange = 10f;
    // Velocidad del coche.
    public float accelerationSpeed = 5f;
    // Distancia de movimiento
    public float moveDistance = 5f;

    private bool isMoving = false;
    private bool hasDetectedPlayer = false;

    void Update()
    {
        Collider[] detectedObjects = Physics.OverlapSphere(transform.position, detectionRange);
        bool playerDetected = false;

        foreach (Collider col in detectedObjects)
        {
            if (col.CompareTag("Player"))
            {
                playerDetected = true;
                break;
            }
        }

        if (playerDetected)
        {
            // The coroutine starts only when the state changes from undetected to detected, so a
            // single coroutine runs at a time.
            if (!hasDetectedPlayer)
            {
                hasDetectedPlayer = true;
                StartCoroutine(MoveCar());
            }
        }
        else
        {
            hasDetectedPlayer = false;
            StopAllCoroutines();
            isMoving = false;
        }
    }

    // Coroutina que mueve el coche hacia adelante por un tramo igual a moveDistance.
    System.Collections.IEnumerator MoveCar()
    {
        while (hasDetectedPlayer)
        {
            if (!isMoving)
            {
                isMoving = true;

                // Calculamos el movimiento.
                float startTime = Time.time;
                Vector3 startPos = transform.position;
                Vector3 endPos = transform.position + (transform.forward * moveDistance);

                // With the default values, each step lasts 5 / 5 = 1 second. At 0.5 s the blend
                // factor is 0.5 * 5 / 5 = 0.5, which puts the car halfway.
                while (Time.time < startTime + (moveDistance / accelerationSpeed))
                {
                    transform.position = Vector3.Lerp(startPos, endPos, (Time.time - startTime) * accelerationSpeed / moveDistance);
                    yield return null;
                }

                // This snaps the car exactly to the end point, because the blend factor on the
                // last frame stays below 1.
                transform.position = endPos;
                isMoving = false;
            }
            yield return null;
        }
    }

    // Metodo para obtner informacion fuera de play mode.
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, detectionRange);
    }
}
