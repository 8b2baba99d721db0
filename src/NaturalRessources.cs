/*
 * Turns clicks into new units of one color. Start replaces the unit references with scene objects
 * found by name, so spawns clone those objects. On each left click whose ray hits the ressources
 * layer, each set color flag adds to breakingPoint. Every 7th count clones a unit at this position
 * and adds to durability, until a color-specific limit ends the source.
 */
using UnityEngine;

public class NaturalRessources : MonoBehaviour
{
    [SerializeField] bool red;
    [SerializeField] bool blue;

    [SerializeField] bool yellow;
    public LayerMask ressources;

    [SerializeField] int breakingPoint;
    [SerializeField] int durability;

    [SerializeField] GameObject Lake;
    [SerializeField] GameObject Lemon;

    [SerializeField] GameObject redBouboule;
    [SerializeField] GameObject blueBouboule;
    [SerializeField] GameObject yellowBouboule;


    private void Start()
    {
        // GameObject.Find returns null when no active object has the name, so later Instantiate
        // calls would have nothing to clone.
        redBouboule = GameObject.Find("Red_Bouboule_prefab");
        blueBouboule = GameObject.Find("Blue_Bouboule_prefab");
        yellowBouboule = GameObject.Find("Yellow_Bouboule_prefab");
    }


    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The hit is not compared with this object, so every enabled source counts a click
            // that lands on any collider of the layer.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 100, ressources))
            {
                if (red == true)
                {
                    breakingPoint += 1;
                    // Example: the 7th counted click spawns and resets the count, so three spawns
                    // take 21 clicks.
                    if (breakingPoint >= 7)
                    {
                        Instantiate(redBouboule, this.transform.position, this.transform.rotation);
                        breakingPoint = 0;
                        durability += 1;
                    }
                    if (durability >= 3)
                    {
                        // Red only clears its flag, so the object stays visible but stops
                        // responding.
                        red = false;
                    }
                }
                if (blue == true)
                {
                    breakingPoint += 1;
                    if (breakingPoint >= 7)
                    {
                        Instantiate(blueBouboule, this.transform.position, this.transform.rotation);
                        breakingPoint = 0;
                        // Each spawn shrinks x and y by 0.15 and sets z to 0. From a scale of 1
                        // that gives 0.85, 0.70, 0.55 and 0.40.
                        Lake.transform.localScale = new Vector3(Lake.transform.localScale.x - 0.15f
                            , Lake.transform.localScale.y - 0.15f, 0);
                        durability += 1;
                    }
                    // After the fourth blue spawn the whole source is hidden.
                    if (durability >= 4)
                    {
                        gameObject.SetActive(false);
                    }
                }
                if (yellow == true)
                {
                    breakingPoint += 1;
                    if (breakingPoint >= 7)
                    {
                        Instantiate(yellowBouboule, this.transform.position, this.transform.rotation);
                        breakingPoint = 0;
                        Lemon.transform.localScale = new Vector3(Lemon.transform.localScale.x - 0.15f
                            , Lemon.transform.localScale.y - 0.15f, 0);
                        durability += 1;
                    }
                    // Yellow ends after two spawns.
                    if (durability >= 2)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
