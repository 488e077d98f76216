using UnityEngine;

/// <summary>
/// Holds the group that the skill's laser beams are put under.
/// </summary>
public class IBAC : MonoBehaviour
{
    //make instance
    public static IBAC instance;
    public Transform item_group;

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Awake()
    {
        MakeInstance();
    }
}
