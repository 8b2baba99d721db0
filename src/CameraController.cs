using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] float panBorderThickness = 10f;
    [SerializeField] float panSpeed = 50f;
    public Vector2 panLimit;

    private void Update()
    {
        // Panning is locked until the first flag is placed.
        if (BouBoul_Manager.flag)
        {
            Vector3 pos = transform.position;
            // A key or the cursor within 10 pixels of an edge pans the view. The q key and the
            // left edge lower x, and d and the right edge raise it.
            if (Input.GetKey("z") || Input.mousePosition.y >= Screen.height - panBorderThickness)
            {
                pos.z += panSpeed * Time.deltaTime;
            }
            if (Input.GetKey("s") || Input.mousePosition.y <= panBorderThickness)
            {
                pos.z -= panSpeed * Time.deltaTime;
            }
            if (Input.GetKey("q") || Input.mousePosition.x <= panBorderThickness)
            {
                pos.x -= panSpeed * Time.deltaTime;
            }
            if (Input.GetKey("d") || Input.mousePosition.x >= Screen.width - panBorderThickness)
            {
                pos.x += panSpeed * Time.deltaTime;
            }

            // Clamps x to ±panLimit.x and z to ±panLimit.y.
            pos.x = Mathf.Clamp(pos.x, -panLimit.x, panLimit.x);
            pos.z = Mathf.Clamp(pos.z, -panLimit.y, panLimit.y);

            transform.position = pos;
        }
    }
}
