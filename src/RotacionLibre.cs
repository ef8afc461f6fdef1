/*
 * Spins the object about the world Y axis, in the negative direction, ever faster: its speed grows
 * by 200 degrees per second each second.
 */
using UnityEngine;

public class RotacionLibre : MonoBehaviour
{
    private float speed = 0.01f;
    private void Update()
    {
        speed += Time.deltaTime * 200;
        transform.Rotate(new Vector3(0, -Time.deltaTime * speed, 0), Space.World);
    }

    
}
