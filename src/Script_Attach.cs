using UnityEngine;

public class Script_Attach : MonoBehaviour
{
    public GameObject target;

    // Update is called once per frame
    void Update()
    {
        // Copies the target's position every frame. The target must be assigned.
        this.transform.position = target.transform.position;
    }
}
