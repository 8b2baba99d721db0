using UnityEngine;

public class CursorSkin : MonoBehaviour
{
    public Texture2D standard;
    public Texture2D click;
    public CursorMode cursorMode = CursorMode.Auto;
    public Vector2 hotSpot = Vector2.zero;
    void Awake()
    {
        Cursor.SetCursor(standard, hotSpot, cursorMode);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Uses the click cursor with a zero hotspot. The return skips the release check this
            // frame.
            Cursor.SetCursor(click, Vector2.zero, cursorMode);
            AudioManager.Instance.PlaySound(AudioManager.Instance.Click,0.5f);
            return;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Restores the standard cursor with the configured hotSpot.
            Cursor.SetCursor(standard, hotSpot, cursorMode);
        }
    }
}
