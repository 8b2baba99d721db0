/*
 * Harvestable object that yields prefab copies after repeated clicks on the ressources layer.
 */
using UnityEngine;

public class NaturalInstance : MonoBehaviour
{
    public GameObject prefab;
    public int clicNumber;
    int clic = 0;

    public int durability;
    int dur = 0;

    public bool dontDestroy;

    public LayerMask ressources;

    private void OnMouseDown()
    {
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 100, ressources))
        {

            clic++;

            // Example: clicNumber 3 and durability 2 give a spawn on every third click. After the
            // second spawn, dur equals 2 and the object is destroyed. With dontDestroy set, the
            // check dur <= durability allows a third spawn before it stops.
            if (clic >= clicNumber && dur <= durability)
            {
                clic = 0;
                dur++;

                Instantiate(prefab, transform.position, transform.rotation);
                AudioManager.Instance.PlaySound(AudioManager.Instance.Aie, 0.5f);

                if (dontDestroy == false && dur == durability)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
