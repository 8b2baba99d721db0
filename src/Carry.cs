using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blue unit behaviour. The unit joins a target object's carrier list when within 4 units and walks
/// it to the village.
/// </summary>
public class Carry : MonoBehaviour
{
    Bouboul_Controller myController;

    ObjectToCarry objectToC;

    GameObject target;

    public bool oneShot = false;
    public bool carry = false;
    // Start is called before the first frame update
    void Start()
    {
        myController = gameObject.GetComponent<Bouboul_Controller>();
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // oneShot makes sure the unit is added or removed only once each time it crosses the
            // 4-unit distance.
            if (Vector3.Distance(transform.position,target.transform.position) < 4 && oneShot == false)
            {
                objectToC.carryList.Add(this);
                oneShot = true;
            }
            if (Vector3.Distance(transform.position,target.transform.position) > 4 && oneShot == true)
            {
                objectToC.carryList.Remove(this);
                oneShot = false;
            }

            // While the object is lifted and this unit is near it, the unit is ordered toward
            // villageCoord every frame. The pickup sound plays once, when it starts carrying.
            if (Vector3.Distance(transform.position, target.transform.position) < 4 && objectToC.carry == true)
            {
                myController.Ordre(objectToC.villageCoord, false);
                if (carry == false)
                {
                    AudioManager.Instance.PlaySound(AudioManager.Instance.Prendre, 0.1f);
                }
                carry = true;
            }
            else
            {
                carry = false;
            }

            // Exact equality holds because ObjectToCarry snaps to villageCoord on arrival. The
            // unit then leaves the carrier list and is released to wander.
            if (objectToC.transform.position == objectToC.villageCoord)
            {
                myController.Stop();
                objectToC.carryList.Remove(this);
                oneShot = false;
                target = null;
                objectToC = null;
            }

            
        }
    }



    // Méthode pour porter l'objet ciblé
    public void PorterMod(GameObject _target)
    {
        // The unit walks to the object, and the trigger on the object keeps it assigned.
        target = _target;
        myController.Ordre(target.transform.position, false);
        objectToC = target.GetComponent<ObjectToCarry>();
    }
}
