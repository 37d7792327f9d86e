/*
 * Each frame this casts a ray of length distanciaDeteccion along the object's forward axis,
 * hitting only layers in layerObjetivo. On a hit it shows panelMensaje with mensajeTexto, and
 * otherwise it hides the panel. Both branches log a message every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RaycastMensaje : MonoBehaviour
{
    public GameObject panelMensaje;
    public TextMeshProUGUI textoUI;
    public string mensajeTexto;

    public float distanciaDeteccion = 5f;
    public LayerMask layerObjetivo;

    void Start()
    {
        // The panel starts hidden, so it appears only after the first hit.
        panelMensaje.SetActive(false);
    }

    void Update()
    {
        DetectarPersonaje();
    }

    void DetectarPersonaje()
    {
        Vector3 origen = transform.position;
        RaycastHit hit;
        Vector3 direccion = transform.forward;

        Debug.DrawRay(origen, direccion * distanciaDeteccion, Color.red);

        if (Physics.Raycast(origen, direccion, out hit, distanciaDeteccion, layerObjetivo))
        {
            if (hit.collider != null)
            {
                Debug.Log("Detectado: " + hit.collider.gameObject.name);
                panelMensaje.SetActive(true);
                textoUI.text = mensajeTexto;
            }
        }
        else
        {
            panelMensaje.SetActive(false);
            Debug.Log("Nada detectado.");
        }
    }
}
