/*
 * Lets the player pick up units with the left mouse button. A press raycasts from the cursor
 * against the units mask, changes the cursor, marks the hit Grab as held and plays a sound. A
 * release clears the held flag.
 */
using UnityEngine;

public class UnitManager : MonoBehaviour
{
    [SerializeField] private float rayLength = 0;
    [SerializeField] private LayerMask units = 0;
    /// <summary>
    /// Kept after release, so a later release with no new hit clears the same Grab again.
    /// </summary>
    private Grab lastgrab;
    public Texture2D take;
    public CursorMode cursorMode;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, rayLength, units))
            {
                Cursor.SetCursor(take, Vector2.zero, cursorMode);
                lastgrab = hit.collider.gameObject.GetComponent<Grab>();
                lastgrab.isGrabbed = true;
                AudioManager.Instance.PlaySound(AudioManager.Instance.Main);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if(lastgrab != null)
            {
                lastgrab.isGrabbed = false;
            }
        }
    }

    
}
