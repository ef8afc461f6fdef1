using UnityEngine;

public enum Swipe { None, Up, Down, Left, Right, UpLeft, UpRight, DownLeft, DownRight };

/// <summary>
/// On the main camera. While the mouse or a touch is held and the pointer is LongitudMinima pixels
/// or more from where it went down, each frame reports a swipe along the nearest of the eight
/// CardinalDirection vectors. The IsSwiping methods tell the swipe of the current frame.
/// </summary>
public class NuevoSwipeManager : MonoBehaviour
{
    public delegate void OnSwipeDelegate(Swipe direction, Vector2 swipeVelocity);
    public static event OnSwipeDelegate OnSwipeDetected;

    /// <summary>
    /// Set by Girador while a turn is running: no swipe is detected then.
    /// </summary>
    public bool Deteccion;

    public float LongitudMinima = 30f;

    static Swipe swipeDirection;

    Vector2 inicio;
    float tiempoInicio;
    bool presionado;

    void Update()
    {
        swipeDirection = Swipe.None;

        Vector2 posicion;
        bool empieza, termina;
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            posicion = t.position;
            empieza = t.phase == TouchPhase.Began;
            termina = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
        }
        else
        {
            posicion = Input.mousePosition;
            empieza = Input.GetMouseButtonDown(0);
            termina = Input.GetMouseButtonUp(0);
        }

        if (empieza)
        {
            presionado = true;
            inicio = posicion;
            tiempoInicio = Time.time;
        }
        else if (termina)
        {
            presionado = false;
        }
        else if (presionado && !Deteccion && (posicion - inicio).magnitude >= LongitudMinima)
        {
            Vector2 delta = posicion - inicio;
            swipeDirection = Direccion(delta.normalized);
            if (OnSwipeDetected != null)
            {
                OnSwipeDetected(swipeDirection, delta / Mathf.Max(Time.time - tiempoInicio, Time.deltaTime));
            }
        }
    }

    static Swipe Direccion(Vector2 d)
    {
        Vector2[] vectores = { CardinalDirection.Up, CardinalDirection.Down, CardinalDirection.Left, CardinalDirection.Right, CardinalDirection.UpLeft, CardinalDirection.UpRight, CardinalDirection.DownLeft, CardinalDirection.DownRight };
        Swipe[] swipes = { Swipe.Up, Swipe.Down, Swipe.Left, Swipe.Right, Swipe.UpLeft, Swipe.UpRight, Swipe.DownLeft, Swipe.DownRight };
        int mejor = 0;
        for (int i = 1; i < vectores.Length; i++)
        {
            if (Vector2.Dot(d, vectores[i].normalized) > Vector2.Dot(d, vectores[mejor].normalized))
            {
                mejor = i;
            }
        }
        return swipes[mejor];
    }

    public static bool IsSwipingUp() { return swipeDirection == Swipe.Up; }
    public static bool IsSwipingDown() { return swipeDirection == Swipe.Down; }
    public static bool IsSwipingLeft() { return swipeDirection == Swipe.Left; }
    public static bool IsSwipingRight() { return swipeDirection == Swipe.Right; }
    public static bool IsSwipingUpLeft() { return swipeDirection == Swipe.UpLeft; }
    public static bool IsSwipingUpRight() { return swipeDirection == Swipe.UpRight; }
    public static bool IsSwipingDownLeft() { return swipeDirection == Swipe.DownLeft; }
    public static bool IsSwipingDownRight() { return swipeDirection == Swipe.DownRight; }
}
