/*
 * Each frame the turret casts a ray along its forward axis, limited to detectionRange and
 * targetLayer, and draws it with a red line renderer. When the ray first reaches the assigned
 * target, the target's material gets a random colour other than pure red. When the ray hits
 * nothing, the stored original colour comes back. isTargetDetected makes each change happen once
 * per detection instead of every frame.
 */
using UnityEngine;

public class TurretDetection : MonoBehaviour
{
    public float detectionRange = 10f;
    public Transform target;
    public LayerMask targetLayer;

    private Color originalColor;
    private Renderer targetRenderer;
    private Color currentColor;

    private bool isTargetDetected = false;

    public LineRenderer lineRenderer; 

    void Start()
    {
        if (target != null)
        {
            targetRenderer = target.GetComponent<Renderer>();
            if (targetRenderer != null)
            {
                // The colour is saved once here so ResetColor can restore it later.
                originalColor = targetRenderer.material.color;
                currentColor = originalColor;
            }
            else
            {
                Debug.LogError("El objetivo no tiene un componente Renderer.");
            }
        }
        else
        {
            Debug.LogError("El campo 'target' no está asignado.");
        }

        //Cambiar el color de la linea que representa el raycast
        if (lineRenderer != null)
        {
            lineRenderer.startColor = Color.red;
            lineRenderer.endColor = Color.red; 
            lineRenderer.startWidth = 0.1f;
            lineRenderer.endWidth = 0.1f;
        }
        else
        {
            Debug.LogError("El LineRenderer no está asignado.");
        }
    }

    void Update()
    {
        DetectTarget();
    }

    void DetectTarget()
    {
        RaycastHit hit;
        Vector3 direction = transform.forward;

        // Dibujar la línea del raycast
        if (lineRenderer != null)
        {
            lineRenderer.SetPosition(0, transform.position); 
            lineRenderer.SetPosition(1, transform.position + (direction * detectionRange)); 
        }

        if (Physics.Raycast(transform.position, direction, out hit, detectionRange, targetLayer))
        {
            // A hit on a different object in targetLayer neither sets nor clears detection, so the
            // colour stays as it was.
            if (hit.transform == target)
            {
                if (!isTargetDetected)
                {
                    currentColor = GetRandomColor();
                    ChangeColor(currentColor);
                    isTargetDetected = true;
                }
            }
        }
        else
        {
            // The reset happens only once, on the first frame the ray stops hitting anything.
            if (isTargetDetected)
            {
                ResetColor();
                isTargetDetected = false;
            }
        }
    }

    void ChangeColor(Color newColor)
    {
        if (targetRenderer != null)
        {
            targetRenderer.material.color = newColor;
        }
    }

    void ResetColor()
    {
        if (targetRenderer != null)
        {
            targetRenderer.material.color = originalColor;
        }
    }

    Color GetRandomColor()
    {
        Color randomColor;
        // The loop repeats until the colour differs from exact red (1, 0, 0, 1). Because each
        // channel is random, this almost always succeeds on the first try.
        do
        {
            randomColor = new Color(Random.value, Random.value, Random.value);
        } while (randomColor == Color.red);

        return randomColor;
    }
}
