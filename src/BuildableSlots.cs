/*
 * Handles a build site. A click on the buildzone layer hides the chosen building's object and the
 * empty-site visual and shows the work-in-progress one. Yellow units that touch the site's trigger
 * are counted as builders, removed from the manager and destroyed. The chosen building appears on
 * a later click, once enough builders have arrived.
 */
using UnityEngine;

/// <summary>
/// Build site. A click starts the building picked by buildingRef. Yellow units that walk in before
/// it is finished are consumed as builders.
/// </summary>
public class BuildableSlots : MonoBehaviour
{
    public LayerMask buildzone;

    [SerializeField] GameObject unbuilt;
    [SerializeField] GameObject wip;
    [SerializeField] GameObject[] buildables;

    [SerializeField] bool buildingOnIt = false;

    /// <summary>
    /// Set by the Hammer menu: 0, 1 or 2, indexing buildables.
    /// </summary>
    public int buildingRef;
    public int builders = 0;
    
    
    public void OnMouseDown()
    {
        // The ray must hit the buildzone layer within 100 units, or the site does not start.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 100, buildzone))
        {
            // After completion, clicks on the zone no longer reset the visuals to work in
            // progress.
            if (buildingOnIt == false)
            {
                if (buildingRef == 0)
                {
                    buildables[0].SetActive(false);
                    unbuilt.SetActive(false);
                    wip.SetActive(true);
                    buildingRef = 0;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.Construct, 0.5f);
                }

                if (buildingRef == 1)
                {
                    buildables[1].SetActive(false);
                    unbuilt.SetActive(false);
                    wip.SetActive(true);
                    buildingRef = 1;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.Construct, 0.5f);
                }

                if (buildingRef == 2)
                {
                    buildables[2].SetActive(false);
                    unbuilt.SetActive(false);
                    wip.SetActive(true);
                    buildingRef = 2;
                    AudioManager.Instance.PlaySound(AudioManager.Instance.Construct,0.5f);
                }
            }
        }
        
        // Completion is checked on every click, even one whose ray misses. Thresholds are 4, 5 and
        // 3 builders for refs 0, 1 and 2. Example: ref 1 with 4 builders stays in progress, and a
        // fifth unit then a click shows the building.
        if (buildingRef == 0 && builders >= 4)
        {
            wip.SetActive(false);
            buildables[0].SetActive(true);
            buildingOnIt = true;
        }
        if (buildingRef == 1 && builders >= 5)
        {
            wip.SetActive(false);
            buildables[1].SetActive(true);
            buildingOnIt = true;
        }
        if (buildingRef == 2 && builders >= 3)
        {
            wip.SetActive(false);
            buildables[2].SetActive(true);
            buildingOnIt = true;
        }
    }


    public void OnTriggerEnter(Collider other)
    {
        // Units count even before any click has started the site, and stop counting once it is
        // finished.
        if (other.tag == "Bouboul" && buildingOnIt == false)
        {
            if (other.gameObject.GetComponent<Bouboul_Controller>().color == "yellow")
            {
                builders += 1;
                // The unit is taken off the manager list before it is destroyed, so later yellow
                // orders skip it. Destroying the parent means the collider sits on a child of the
                // unit's root.
                FindObjectOfType<BouBoul_Manager>().yellowBouboulList.Remove(other.gameObject.GetComponent<Bouboul_Controller>());
                Destroy(other.gameObject.transform.parent.gameObject);
            }
        }
    }
}
