/*
 * Creature that red units attack on contact. Five hits destroy it and leave two red units in its
 * place.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    [SerializeField] GameObject redBouboule;
    int life = 5;

    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider coll)
    {
        // A red unit touching the trigger is given this creature as its target.
        if (coll.CompareTag("Bouboul") && coll.gameObject.GetComponent<Bouboul_Controller>().redAttribut == true)
        {
            coll.gameObject.GetComponent<Red_Attack>().AgressiveMod(gameObject);
        }
    }

    /// <summary>
    /// Reached by name through SendMessage from Red_Attack, one damage per hit. The fifth hit
    /// brings life to 0 and spawns two copies of redBouboule.
    /// </summary>
    void Dommage(int dommage)
    {
        life -= dommage;
        AudioManager.Instance.PlaySound(AudioManager.Instance.Poule, 0.1f);
        if (life <= 0)
        {
            for (int i = 0; i < 2; i++)
            {
                Instantiate(redBouboule, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
    }
}
