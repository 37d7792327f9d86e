using UnityEngine;

/// <summary>
/// Paints whatever collider is under the cursor on a left click; the hit object must have a
/// MeshRenderer or the color change fails.
/// </summary>
public class CameraRaycast : MonoBehaviour
{
    private Camera mainCamera;

    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // Si se presiona el click izquierdo del raton
        {
            RaycastHit hit;
            Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                // Con el objeto chocado obtenemos su componente "MeshRenderer" y sobreescribimos su color con uno nuevo.
                hit.transform.gameObject.GetComponent<MeshRenderer>().material.color = Color.green;
                // The debug ray is drawn 100 units long for one second, independent of the
                // raycast, which has no length limit.
                Debug.DrawRay(ray.origin, ray.direction * 100, Color.cyan, 1);
            }
        }
    }
}
