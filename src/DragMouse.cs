/*
 * Moves the object sideways while the left mouse button is held. The step is the pointer's
 * frame-to-frame horizontal change in viewport units, multiplied by speed.
 */
using UnityEngine;
public class DragMouse : MonoBehaviour
{
    public float speed = 10f;
    Vector3 first;
    Vector3 second;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            first = Camera.main.ScreenToViewportPoint(new Vector3(Input.mousePosition.x, 0, 0));
        }

        if (Input.GetMouseButton(0))
        {
            second = Camera.main.ScreenToViewportPoint(new Vector3(Input.mousePosition.x, 0, 0));

            Vector3 direction = second - first;
            transform.position += direction * speed;


            first = second;
        }
    }
}
