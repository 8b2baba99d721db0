/*
 * Turns a held unit into a flag when it is carried into this trigger. A unit tagged Bouboul that
 * is grabbed and whose color flag is still available spawns that color's flag prefab at a fixed
 * point. It is also removed from the manager's list for its color, and its parent object is
 * destroyed. Three booleans let each color produce its flag only once. The manager's firstflag is
 * called only for the very first flag.
 */
using UnityEngine;

public class SpawnFlag : MonoBehaviour
{
    /// <summary>
    /// Found once in Start, then used to report the first flag and to update the per-color unit
    /// lists.
    /// </summary>
    BouBoul_Manager myManager;
    /// <summary>
    /// Stays true until this color's flag is spawned; after that, further units of this color are
    /// ignored here.
    /// </summary>
    bool redflag = true;
    bool blueflag = true;
    bool yellowflag = true;
    public GameObject redflagG;
    public GameObject blueflagG;
    public GameObject yellowflagG;

    void Start()
    {
        myManager = FindObjectOfType<BouBoul_Manager>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Bouboul"))
        {
            // A unit counts only while it is held (isGrabbed, set by UnitManager on mouse press)
            // and only if its color's flag has not been spawned yet.
            if (other.gameObject.GetComponent<Bouboul_Controller>().color == "red" && other.gameObject.GetComponent<Grab>().isGrabbed && redflag)
            {
                // All three are true only before any flag exists, so firstflag runs once, for
                // whichever color arrives first.
                if (redflag && blueflag && yellowflag)
                {
                    myManager.firstflag();
                }
                Instantiate(redflagG, new Vector3(0, 1.5f, -3), Quaternion.identity);
                myManager.redBouboulList.Remove(other.gameObject.GetComponent<Bouboul_Controller>());
                // The parent is destroyed, so the whole unit is removed, not just the object
                // carrying the collider.
                Destroy(other.gameObject.transform.parent.gameObject);
                redflag = false;
                AudioManager.Instance.PlaySound(AudioManager.Instance.Bras);
            }
            if (other.gameObject.GetComponent<Bouboul_Controller>().color == "blue" && other.gameObject.GetComponent<Grab>().isGrabbed && blueflag)
            {
                if (redflag && blueflag && yellowflag)
                {
                    myManager.firstflag();
                }
                Instantiate(blueflagG, new Vector3(0, 1.5f, -3), Quaternion.identity);
                myManager.blueBouboulList.Remove(other.gameObject.GetComponent<Bouboul_Controller>());
                Destroy(other.gameObject.transform.parent.gameObject);
                blueflag = false;
                AudioManager.Instance.PlaySound(AudioManager.Instance.Bras);
            }
            if (other.gameObject.GetComponent<Bouboul_Controller>().color == "yellow" && other.gameObject.GetComponent<Grab>().isGrabbed && yellowflag)
            {
                if (redflag && blueflag && yellowflag)
                {
                    myManager.firstflag();
                }
                Instantiate(yellowflagG, new Vector3(0, 1.5f, -3), Quaternion.identity);
                myManager.yellowBouboulList.Remove(other.gameObject.GetComponent<Bouboul_Controller>());
                Destroy(other.gameObject.transform.parent.gameObject);
                yellowflag = false;
                AudioManager.Instance.PlaySound(AudioManager.Instance.Bras);
            }

        }
    }
}
