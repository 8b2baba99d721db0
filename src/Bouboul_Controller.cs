/*
 * Drives one unit on the navigation mesh. In Start it looks up the manager and joins the list for
 * its color. Each frame it mirrors the sprite to face its horizontal motion and feeds the
 * movement, grab, baby and carry states to the animator. It then either wanders to a random
 * village point on a random 5 to 10 second cadence, or, after Ordre, re-applies the ordered
 * destination until Stop releases it.
 */
using UnityEngine;
using UnityEngine.AI;

public class Bouboul_Controller : MonoBehaviour
{
    BouBoul_Manager myManager;
    NavMeshAgent myAgent;
    public Animator myAnimator;

    public string color;
    public bool redAttribut;
    public bool blueAttribut;
    public bool yellowAttribut;
    /// <summary>
    /// True from Ordre until Stop. While true, wandering is suspended.
    /// </summary>
    bool order;
    public bool grab;

    Vector3 destination;

    /// <summary>
    /// Starts at 0, so the first frame with any elapsed time already picks a wander destination.
    /// </summary>
    float cadence;
    float timer;

    private void Start()
    {
        myAgent = gameObject.GetComponent<NavMeshAgent>();
        myManager = FindObjectOfType<BouBoul_Manager>();


        // A color outside the three names sets no attribute and joins no list, so the manager
        // never reaches this unit.
        switch (color)
        {
            case "red":
                {
                    redAttribut = true;
                    myManager.redBouboulList.Add(this);
                    break;
                }
            case "blue":
                {
                    blueAttribut = true;
                    myManager.blueBouboulList.Add(this);
                    break;
                }
            case "yellow":
                {
                    yellowAttribut = true;
                    myManager.yellowBouboulList.Add(this);
                    break;
                }
        }
    }
    private void Update()
    {
        // Flip animator
        if (myAgent.velocity.x > 0)
        {
            // Zero or negative x velocity gives the mirrored scale, so a unit standing still faces
            // left.
            myAnimator.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            myAnimator.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        myAnimator.SetBool("isMoving", IsMoving());
        myAnimator.SetBool("isGrab", grab);
        myAnimator.SetBool("isBaby", BouBoul_Manager.isBaby);
        if (blueAttribut == true)
        {
            // Only blue units read a Carry component, and every blue unit is expected to have one.
            myAnimator.SetBool("carry", gameObject.GetComponent<Carry>().carry);
        }


        if (order == false)
        {
            timer += Time.deltaTime;
            // Example: with cadence 7.3, a new random point is chosen once more than 7.3 seconds
            // have built up, and the timer restarts.
            if (timer > cadence)
            {
                destination = VillageDestination();
                myAgent.SetDestination(destination);

                timer = 0;
                cadence = Random.Range(5f, 10f);
            }
        }
        else
        {
            // The ordered point is set again on every frame. Carry can change it between frames by
            // calling Ordre again.
            myAgent.SetDestination(destination);
        }
    }



    // Fonction pour définir la destination au hasard dans le village
    Vector3 VillageDestination()
    {
        // Level 2 is offset toward positive z (-7 to 10). Any level other than 1 or 2 falls into
        // the widest box.
        if (BouBoul_Manager.securityLevel == 1)
        {
            return new Vector3(Random.Range(-5f, 5f), 0f, Random.Range(-5f, 5f));
        }
        else if (BouBoul_Manager.securityLevel == 2)
        {
            return new Vector3(Random.Range(-10f, 10f), 0f, Random.Range(-7f, 10f));
        }
        else
        {
            return new Vector3(Random.Range(-20f, 20f), 0f, Random.Range(-15f, 19f));
        }
    }



    // Fonction de déplacement à la position demandée
    public void Ordre(Vector3 position, bool rng)
    {
        Debug.Log("I move");
        order = true;
        if (rng == true)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.Marche, 0.1f);
            // Integer Random.Range excludes its maximum, so each offset is -4 to 3 on x and z.
            destination = position + new Vector3(Random.Range(-4, 4), 0, Random.Range(-4, 4));
        }
        else
        {
            // With integer bounds the offset here is only -1 or 0 on each axis.
            destination = position + new Vector3(Random.Range(-1, 1), 0, Random.Range(-1, 1));
        }
    }


    /// <summary>
    /// Setting cadence to 0 makes the next Update choose a wander point at once, with no wait.
    /// </summary>
    public void Stop()
    {
        order = false;
        cadence = 0;
    }


    bool IsMoving()
    {
        // A nonzero x or z velocity reads as moving, so movement along a single axis counts.
        if (myAgent.velocity.x != 0 || myAgent.velocity.z != 0)
        {
            return true;
        }
        return false;
    }
}
