/*
 * Routes player orders to three lists of units, one per color. Each unit adds itself to its
 * color's list in its own Start, and yellow units are taken out again when a build site consumes
 * them. Flags and other callers pass a color name with a move or stop request, and the manager
 * forwards it to every unit in the matching list. The static fields are shared game state that
 * unit, camera and carry scripts read directly, and Escape returns to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class BouBoul_Manager : MonoBehaviour
{
    /// <summary>
    /// Read by unit wandering: 1 keeps wander targets in a 10 by 10 square, 2 widens it, any other
    /// value uses the widest area.
    /// </summary>
    public static int securityLevel = 1;
    /// <summary>
    /// Stays true until the first move order. Unit animators read it every frame.
    /// </summary>
    public static bool isBaby = true;
    /// <summary>
    /// Set once by firstflag. The camera only pans while it is true.
    /// </summary>
    public static bool flag = false;
    public List<Bouboul_Controller> redBouboulList = new List<Bouboul_Controller>();
    public List<Bouboul_Controller> blueBouboulList = new List<Bouboul_Controller>();
    public List<Bouboul_Controller> yellowBouboulList = new List<Bouboul_Controller>();



    // Transmet l'ordre à la list de bouboul appartenantes à la couleur
    public void OrdreToMove(string c, Vector3 position)
    {
        // Only the very first order plays the leg sound and ends the baby state.
        if (isBaby == true)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.Jambe, 0.5f);
            isBaby = false;
        }

        // A color other than the three names matches no case, so nothing happens.
        switch (c)
        {
            case "red":
                {
                    foreach (Bouboul_Controller bou in redBouboulList)
                    {
                        Debug.Log("is an order !");
                        // true asks for the wide scatter around the position, so the group spreads
                        // out instead of stacking on one point.
                        bou.Ordre(position, true);
                    }
                    break;
                }
            case "blue":
                {
                    foreach (Bouboul_Controller bou in blueBouboulList)
                    {
                        bou.Ordre(position, true);
                    }
                    break;
                }
            case "yellow":
                {
                    foreach (Bouboul_Controller bou in yellowBouboulList)
                    {
                        bou.Ordre(position, true);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Clears the order on every unit of the color, so each one goes back to wandering on its next
    /// frame.
    /// </summary>
    public void Stop(string c)
    {
        switch (c)
        {
            case "red":
                {
                    foreach (Bouboul_Controller bou in redBouboulList)
                    {
                        bou.Stop();
                    }
                    break;
                }
            case "blue":
                {
                    foreach (Bouboul_Controller bou in blueBouboulList)
                    {
                        bou.Stop();
                    }
                    break;
                }
            case "yellow":
                {
                    foreach (Bouboul_Controller bou in yellowBouboulList)
                    {
                        bou.Stop();
                    }
                    break;
                }
        }
    }
    public void firstflag()
    {
        flag = true;
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Main_Menu");
        }
    }
}
