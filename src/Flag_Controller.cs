/*
 * Links a draggable flag to the units of its color. Grab calls FlagReset when the flag is dropped.
 */
using UnityEngine;

public class Flag_Controller : MonoBehaviour
{
    public string color;
    BouBoul_Manager myManager;

    private void Start()
    {
        myManager = FindObjectOfType<BouBoul_Manager>();
    }


    public void FlagReset()
    {
        // Dropped inside the central 14 by 14 square, the flag releases its units. Outside it,
        // they are sent to the flag.
        if (transform.position.x > -7 && transform.position.x < 7 && transform.position.z > -7 && transform.position.z < 7)
        {
            myManager.Stop(color);
        }
        else
        {
            myManager.OrdreToMove(color, transform.position);
        }
    }
}
