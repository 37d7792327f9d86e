using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// First-person controller: the body yaws with mouse X, while only the child camera pitches with
/// mouse Y.
/// </summary>
public class Movimiento : MonoBehaviour
{
    //Velocidad del personaje.
    [Header("Speed of player")]
    [SerializeField] private float speed = 5.0f;

    //Velocidad de la camara en los ejes
    [Header("Speed move of Camera in Y")]
    [SerializeField] private float mouse_Vertical = 2.0f;
    [Header("Speed move of Camera in X")]
    [SerializeField] private float mouse_Horizontal = 2.0f;

    //Maximo y minimo hasta el que puede mirar la camara en los ejes Y
    [SerializeField] private float maxRotationLookUp = -60.0f;
    /// <summary>
    /// The pitch range is -60 to 60 degrees; negative pitch looks up in Unity's Euler convention.
    /// </summary>
    [SerializeField] private float mixRotationLookDown = 60.0f;


    //Posicion final en la que quedara el player despues de moverse por el teclado
    Vector3 endPosition;

    //Camera
    [SerializeField]
    private Camera cam;
    private float hMouse; //El movimiento de la camara en el eje X
    private float vMouse; //El movimiento de la camara en el eje Y

    //Input Keyboard
    PlayerInput playerInput;
    Vector2 keyboardInput;

    //Game Controller
    Vector2 controllerInputLeft;
    Vector2 controllerInputRight;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a PlayerInput with actions named Move, Move1 and Move2, or the lookups fail.
        playerInput = GetComponent<PlayerInput>();
    }

    // Update is called once per frame
    void Update()
    {
        playerMove();
        moveCamera();
    }

    void playerMove()
    {
        //Keyboard input
        keyboardInput = playerInput.actions["Move"].ReadValue<Vector2>();

        //GameController input
        controllerInputLeft = playerInput.actions["Move1"].ReadValue<Vector2>();
        controllerInputRight = playerInput.actions["Move2"].ReadValue<Vector2>();

        // All three sticks add together, so using keyboard and gamepad at once can exceed length 1
        // before the clamp.
        Vector3 translateVect = new Vector3(keyboardInput.x + controllerInputLeft.x + controllerInputRight.x, 0.0f, keyboardInput.y + controllerInputLeft.y + controllerInputRight.y);

        //We do this because if pressing W and D at the same time, the player will accelerate
        translateVect = Vector3.ClampMagnitude(translateVect, 1.0f);

        // Translate is in local space, so movement follows the body's current yaw.
        transform.Translate(translateVect * speed * Time.deltaTime);

        //Almacenamos la posicion actual
        endPosition = transform.position;
    }

    void moveCamera()
    {
        //Almacenamos la cantidad de movimiento en los distintos ejes
        hMouse = mouse_Horizontal * Input.GetAxis("Mouse X");
        // Subtracting makes moving the mouse up tilt the camera up.
        vMouse -= mouse_Vertical * Input.GetAxis("Mouse Y");

        //Límitamos la rotación del eje Y de la camara.
        vMouse = Mathf.Clamp(vMouse, maxRotationLookUp, mixRotationLookDown);

        //Limitamos la rotacion del eje Y de la camara
        cam.transform.localEulerAngles = new Vector3(vMouse, 0, 0);

        //Movemos la camara en el eje X
        transform.Rotate(0, hMouse, 0);
    }
}
