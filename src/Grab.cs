/*
 * Lets an object be dragged. While isGrabbed is set, the object rides on the surface under the
 * cursor. When the drag ends, a flag reports its new place once, and a unit's grab animation flag
 * is cleared.
 */
using UnityEngine;

public class Grab : MonoBehaviour
{
    public UnitManager unitMana;
    public LayerMask mask;
    public bool isGrabbed;
    public bool oneShot;

    public Flag_Controller myController;
    public Bouboul_Controller caracterController;

    // Start is called before the first frame update
    void Start()
    {
        unitMana = FindObjectOfType<UnitManager>();
        // TryGetComponent leaves caracterController null on objects without a unit controller,
        // such as flags.
        gameObject.TryGetComponent<Bouboul_Controller>(out caracterController);
    }

    // Update is called once per frame
    void Update()
    {
        if (isGrabbed)
        {
            Vector3 mousePos = Input.mousePosition;
            if (Physics.Raycast(Camera.main.ScreenToWorldPoint(mousePos), Camera.main.transform.forward, out RaycastHit hit, 1000f, mask))
            {
                // Lifting by half the child box collider's height keeps the object's bottom on the
                // hit surface rather than sinking in.
                transform.position = hit.point + new Vector3(0, GetComponentInChildren<BoxCollider>().bounds.size.y * 0.5f);
                // Records that a drag took place, so the release branch knows to act.
                oneShot = true;
                if (caracterController != null)
                {
                    caracterController.grab = true;
                }
            }
        }
        else
        {
            // Runs once per drop. If no flag is linked, oneShot stays true but nothing is called.
            if (oneShot == true)
            {
                if (myController != null)
                {
                    myController.FlagReset();
                    oneShot = false;
                }
            }
            if (caracterController != null)
            {
                caracterController.grab = false;
            }
        }
    }
}
