/*
 * Melee behavior for red units. AgressiveMod stores a target and orders the unit next to it. While
 * within 2 units, a timer triggers the hit animation every cadence seconds and starts a coroutine
 * that sends Dommage half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Red_Attack : MonoBehaviour
{
    Bouboul_Controller myController;

    GameObject target;

    public float cadence = 1;
    float timer = 0;
    // Start is called before the first frame update
    void Start()
    {
        myController = gameObject.GetComponent<Bouboul_Controller>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer advances only while in range, so time spent walking never counts toward a hit.
        if (target != null && Vector3.Distance(transform.position,target.transform.position) < 2)
        {
            timer += Time.deltaTime;
            // Example: with cadence 1, the first hit comes just over one second after reaching
            // range.
            if (timer > cadence)
            {
                myController.myAnimator.SetTrigger("hit");
                timer = 0;
                // The damage comes 0.5 seconds after the hit sound and animation begin.
                StartCoroutine(Attack());
                AudioManager.Instance.PlaySound(AudioManager.Instance.Combat, 0.5f);

            }
        }
    }

    public void AgressiveMod(GameObject _target)
    {
        target = _target;
        myController.Ordre(target.transform.position, false);
    }

    IEnumerator Attack()
    {
        yield return new WaitForSeconds(0.5f);
        // The target may be destroyed within the half second. A destroyed Unity object compares
        // equal to null, so the message is skipped.
        if (target != null)
        {
            target.SendMessage("Dommage", 1);
        }
    }
}
