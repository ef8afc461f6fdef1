/*
 * Prints the swipe direction that NuevoSwipeManager reports each frame, and hooks this component
 * into the manager's static swipe event for as long as the component exists.
 */
using UnityEngine;

public class NuevoGiro : MonoBehaviour
{
    void Start()
    {
        NuevoSwipeManager.OnSwipeDetected += OnSwipeDetected;
    }

    void OnDestroy()
    {
        // A static event keeps a reference to each subscriber, so this unsubscribe is what lets a
        // destroyed object drop out of it.
        NuevoSwipeManager.OnSwipeDetected -= OnSwipeDetected;
    }

    void Update()
    {
        // The checks run in a fixed order and only the first true one prints, so the four axis
        // directions are tested before any diagonal.
        if (NuevoSwipeManager.IsSwipingUp())
        {
            print("arriba");
        }
        else if (NuevoSwipeManager.IsSwipingDown())
        {
            print("abajo");
        }
        else if (NuevoSwipeManager.IsSwipingLeft())
        {
            print("izquierda");
        }
        else if (NuevoSwipeManager.IsSwipingRight())
        {
            print("derecha");
        }
        else if (NuevoSwipeManager.IsSwipingUpLeft())
        {
            print("Arriba Izquierda");
        }
        else if (NuevoSwipeManager.IsSwipingUpRight())
        {
            print("Arriba Derecha");
        }
        else if (NuevoSwipeManager.IsSwipingDownLeft())
        {
            print("Abajo Izquierda");
        }
        else if (NuevoSwipeManager.IsSwipingDownRight())
        {
            print("Abajo Derecha");
        }
    }

    private void OnSwipeDetected(Swipe direction, Vector2 swipeVelocity)
    {

    }
}
