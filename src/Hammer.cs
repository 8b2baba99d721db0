/*
 * Toggles the build menu when the hammer is clicked, once it has been delivered. Its spawner
 * methods reveal every build slot and set the linked build site's building choice.
 */
using UnityEngine;

public class Hammer : MonoBehaviour
{

    public BuildingUI buildUI;
    public BuildableSlots buildable;
    public LayerMask hammer;

    /// <summary>
    /// Tracks whether the menu is open, so each valid click flips it.
    /// </summary>
    [SerializeField] bool toggle = false;

    [SerializeField] GameObject menu;
    [SerializeField] GameObject[] slots;

    /// <summary>
    /// Set by ObjectToCarry once the Hammer object rests at its village point. Before that, clicks
    /// do nothing.
    /// </summary>
    public bool usable;

    private void Start()
    {
        buildUI = FindObjectOfType<BuildingUI>();
    }





    private void OnMouseDown()
    {
        if (usable)
        {
            // Only a ray within 100 units on the hammer layer counts.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 100f, hammer))
            {
                if (toggle == false)
                {
                    Activate();

                    toggle = true;
                }

                else
                {
                    Deactivate();

                    toggle = false;
                }
            }
        }
    }

    /// <summary>
    /// The three spawner methods differ only in the value given to buildingRef: 0 red, 1 blue, 2
    /// yellow. It is set on the single linked site, not on each slot.
    /// </summary>
    public void RedSpawner()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetActive(true);
            buildable.buildingRef = 0;
        }
    }
    public void BlueSpawner()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetActive(true);
            buildable.buildingRef = 1;
        }
        
    }
    public void YellowSpawner()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetActive(true);
            buildable.buildingRef = 2;
        }
        
    }

    public void Activate()
    {
        menu.SetActive(true);
    }

    public void Deactivate()
    {
        menu.SetActive(false);
    }
}
