/*
 * Periodically spawns units of the enabled colors at each prefab's own position, with one
 * 10-second timer and one population count shared by all three colors.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] bool red;
    [SerializeField] bool blue;
    [SerializeField] bool yellow;

    [SerializeField] float timer;

    [SerializeField] int limitPop;

    [SerializeField] GameObject redBouboule;
    [SerializeField] GameObject blueBouboule;
    [SerializeField] GameObject yellowBouboule;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (red == true)
        {
            // The timer stops advancing once limitPop passes 49. Starting from 0, this allows 50
            // spawns in all.
            if (limitPop <= 49)
            {
                timer += Time.deltaTime;
            }

            // If several colors are enabled, each block adds the frame time again, so the shared
            // timer fills faster and the first block to reach 10 resets it.
            if (timer >= 10)
            {
                Instantiate(redBouboule);
                timer = 0;
                limitPop += 1;
            }
        }
        if (blue == true)
        {
            if (limitPop <= 49)
            {
                timer += Time.deltaTime;
            }

            if (timer >= 10)
            {
                Instantiate(blueBouboule);
                timer = 0;
                limitPop += 1;
            }
        }
        if (yellow == true)
        {
            if (limitPop <= 49)
            {
                timer += Time.deltaTime;
            }

            if (timer >= 10)
            {
                Instantiate(yellowBouboule);
                timer = 0;
                limitPop += 1;
            }
        }
    }
}
