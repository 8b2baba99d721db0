/*
 * Keeps this object under the cursor: each frame it casts a ray up to 1000 units from the cursor's
 * world point along the camera's forward and moves to the hit point.
 */
using UnityEngine;

public class BuildingUI : MonoBehaviour
{
    void Update()
    {
        Vector3 mousePos = Input.mousePosition;
        if (Physics.Raycast(Camera.main.ScreenToWorldPoint(mousePos), Camera.main.transform.forward, out RaycastHit hit, 1000f))
        {
            transform.position = hit.point;
        }
    }
}
