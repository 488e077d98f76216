using UnityEngine;

/// <summary>
/// Holds the turn state: Run is set while a volley is out and cleared when the last ball is back.
/// </summary>
public class GamePlayController : MonoBehaviour
{
    //make instance
    public static GamePlayController instance;
    public bool isPauseLose;
    public bool Run;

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

    // Update is called once per frame
    void Update()
    {
        // Player.TurnToTrue sets startNextTurn when the last ball is back, so the next turn can be
        // aimed.
        if (Player.instance.startNextTurn)
        {
            Player.instance.startNextTurn = false;
            Run = false;
        }
    }
}
