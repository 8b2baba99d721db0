/*
 * Object hauled to villageCoord by blue units. Carry components enter and leave carryList by
 * distance. Once enough carriers are listed, the object rides above the first one. Within 5 units
 * of the goal it snaps onto villageCoord, and from then on it applies its arrival effect every
 * frame according to its name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectToCarry : MonoBehaviour
{
    public List<Carry> carryList = new List<Carry>();
    public int needToCarry = 3;
    public bool carry;
    public Vector3 villageCoord;

    public Hammer hammerC;


    void Update()
    {
        if (transform.position != villageCoord)
        {
            // The object needs at least needToCarry listed carriers (3 by default) to be lifted.
            // Below that it stays where it was dropped.
            if (carryList.Count >= needToCarry)
            {
                carry = true;
            }
            else
            {
                carry = false;
            }

            if (carry == true)
            {
                // Follows carrier 0, placed 2 units above it.
                transform.position = carryList[0].gameObject.transform.position + new Vector3(0, 2, 0);
            }
            else
            {
                transform.parent = null;
            }

            // Snapping to the exact point makes the inequality above false from then on, and lets
            // Carry detect arrival by exact equality.
            if (Vector3.Distance(transform.position, villageCoord) < 5)
            {
                transform.position = villageCoord;
                transform.parent = null;
                carry = false;
            }
        }

        else
        {
            // Arrival effects repeat every frame: the Hammer object enables its hammer, and the
            // Grotte object loads the End_Game scene.
            if (gameObject.name == "Hammer")
            {
                hammerC.usable = true;
            }

            if (gameObject.name == "Grotte")
            { 
                SceneManager.LoadScene("End_Game");
            }
        }
    }

    private void OnTriggerEnter(Collider coll)
    {
        // Only blue units that enter the trigger are sent to carry. Their Carry component then
        // walks them here.
        if (coll.CompareTag("Bouboul") && coll.gameObject.GetComponent<Bouboul_Controller>().blueAttribut == true)
        {
            coll.gameObject.GetComponent<Carry>().PorterMod(gameObject);
        }
    }
}
