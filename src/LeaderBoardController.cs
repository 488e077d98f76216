using UnityEngine;

/// <summary>
/// Persistent Game Center object that signs the player in.
/// </summary>
public class LeaderBoardController : MonoBehaviour
{
    //make instance
    public static LeaderBoardController instance;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
            // Only the first copy survives scene loads; copies in later scenes destroy themselves.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoginGameCenter()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Game Center login: " + success);
        });
    }
}
