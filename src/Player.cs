/*
 * Reads a press-drag-release to aim, fires a volley of clone balls and runs the turn cycle.
 * mouse() turns the drag into a direction and a screen-pixel distance. A long enough valid drag
 * sets canSpawn and GamePlayController.Run, and SpawnClone/Spawn then release one clone every 0.05
 * s until numberClone reaches zero. TurnToTrue starts the next turn once no Clone-tagged object
 * remains and ShotArea.IsReadyCatch is set. ShotArea, the skill lasers and callBallBack all work
 * through this singleton's counters and flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Player : MonoBehaviour
{
    //make instance
    public static Player instance;
    public Rigidbody2D mrigid;
    public Image image;

    [HideInInspector] public double velocity;
    /// <summary>
    /// Balls still to fire this turn; Start copies it into temp_numberclone, which increaseBall
    /// restores when a new turn begins.
    /// </summary>
    public int numberClone = 1;
    [SerializeField] public float distance;
    [HideInInspector] public float limitAngle;
    public float limitvelocity = 10f;
    public float speed = 1f;
    /// <summary>
    /// Balls caught back this turn, incremented by ShotArea and shown on the counter once every
    /// ball has been fired.
    /// </summary>
    public int numberClonereturn;
    public int temp_numberclone;
    public bool isFire;
    [HideInInspector] public bool startNextTurn;
    public bool canSpawn;
    /// <summary>
    /// Gate that lets only one Spawn coroutine run at a time, which spaces the clones 0.05 s apart.
    /// </summary>
    public bool canSpawn1 = true;
    public Vector3 insPos;
    public Vector2 StartPos;
    public Vector2 EndPos;
    public Vector2 direction;
    public GameObject clone;
    public GameObject btn_callBallBack;
    public GameObject btn_Skill01;
    public Transform cloneballgroup;
    public ShotArea shotarea;
    public Text ballNumberText;
    public GameObject[] listClone;
    public bool isCallBack;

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

    // Start is called before the first frame update
    void Start()
    {
        mrigid = GetComponent<Rigidbody2D>();
        image = GetComponent<Image>();
        temp_numberclone = numberClone;
        limitAngle = 10f;
    }

    // Update is called once per frame
    void Update()
    {
        if (GamePlayController.instance.isPauseLose == false)
        {
            mouse();
        }

        // Once every ball is out, recalling is allowed, the skill is blocked and the counter
        // switches to caught balls.
        if (numberClone <= 0)
        {
            btn_callBallBack.GetComponent<Button>().interactable = true;
            btn_Skill01.GetComponent<Button>().interactable = false;
            ballNumberText.text = numberClonereturn.ToString();
        }
        else
        {
            btn_callBallBack.GetComponent<Button>().interactable = false;
            btn_Skill01.GetComponent<Button>().interactable = true;
            ballNumberText.text = numberClone.ToString();
        }

        SpawnClone();
        TurnToTrue();
        enable();
    }

    private void OnDrawGizmos()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position, EndPos);
        }
    }

    private void enable()
    {
        if (numberClonereturn != 0)
        {
            image.enabled = true;
        }
    }

    private void mouse()
    {
        // Aim is read only between shots; while clones spawn or Run is set, the mouse is ignored.
        if ((canSpawn == false) && (GamePlayController.instance.Run == false))
        {
            if (Input.GetMouseButtonDown(0))
            {
                StartPos = Input.mousePosition;
                EndPos = Input.mousePosition;
                // Start and end are equal on the press frame, so direction is zero and
                // Vector2.Angle returns 0. The drag branch refreshes limitAngle before release.
                direction = StartPos - EndPos;
                limitAngle = Vector2.Angle(direction, new Vector2(300, 0));
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // direction is start minus end, so pulling down aims up. A shot within 5 degrees
                // of horizontal, or one aimed downward, is dropped and limitAngle is reset to 90.
                // Example: press at (500,300) and release at (500,100) give direction (0,200), an
                // angle of 90 and a distance of 200, which fires.
                if (limitAngle <= 5f)
                {
                    StartPos = Vector2.zero;
                    EndPos = Vector2.zero;
                    direction = Vector2.zero;
                    limitAngle = 90f;
                }
                else if (limitAngle >= 175f)
                {
                    StartPos = Vector2.zero;
                    EndPos = Vector2.zero;
                    direction = Vector2.zero;
                    limitAngle = 90f;
                }
                else if (direction.y < 0)
                {
                    StartPos = Vector2.zero;
                    EndPos = Vector2.zero;
                    direction = Vector2.zero;
                    limitAngle = 90f;
                }
                else
                {
                    distance = Vector2.Distance(StartPos, EndPos);
                    direction = StartPos - EndPos;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                EndPos = Input.mousePosition;
                direction = StartPos - EndPos;
                limitAngle = Vector2.Angle(direction, new Vector2(300, 0));

                if (TrajectoryLine.instance.DistanceOfDrag >= 2.5f) 
                {
                    // Once zeroed here, StartPos stays zero for the rest of the drag, so direction
                    // becomes minus the mouse position and that release is rejected.
                    if (limitAngle <= 5f)
                    {
                        StartPos = Vector2.zero;
                        EndPos = Vector2.zero;
                        direction = Vector2.zero;
                    }
                    else if (limitAngle >= 175f)
                    {
                        StartPos = Vector2.zero;
                        EndPos = Vector2.zero;
                        direction = Vector2.zero;
                    }
                    else if (direction.y < 0)
                    {
                        StartPos = Vector2.zero;
                        EndPos = Vector2.zero;
                        direction = Vector2.zero;
                    }
                }
            }
        }

        // A shot needs at least 200 pixels of drag and waits while any Clone-tagged ball is still
        // in play. Clearing distance makes it fire only once.
        if ((distance >= 200) && (GameObject.FindWithTag("Clone") == null))
        {
            insPos = transform.position;
            canSpawn = true;
            GamePlayController.instance.Run = true;
            StartPos = Vector2.zero;
            EndPos = Vector2.zero;
            distance = 0;
        }
    }

    private void SpawnClone()
    {
        if (canSpawn)
        {
            if ((numberClone >= 1) && (canSpawn1))
            {
                StartCoroutine(Spawn());
            }
            // With every ball fired, spawning stops and distance is cleared so TurnToTrue can end
            // the turn.
            if (numberClone <= 0)
            {
                canSpawn = false;
                StartPos = Vector2.zero;
                EndPos = Vector2.zero;
                distance = 0;
            }
        }
    }

    IEnumerator Spawn()
    {
        canSpawn1 = false;
        //make clone balls
        Instantiate(clone, new Vector3(insPos.x, insPos.y, 90f), transform.rotation, cloneballgroup);
        numberClone--;
        //gen clone time
        yield return new WaitForSeconds(.05f);
        canSpawn1 = true;
    }

    public void TurnToTrue()
    {
        // distance <= 0 keeps a pending shot from ending the turn. IsReadyCatch is set by ShotArea
        // on a catch, by callBallBack and by the skill lasers.
        if ((GameObject.FindWithTag("Clone") == null) && (distance <= 0) && (shotarea.IsReadyCatch))
        {
            startNextTurn = true;
            shotarea.IsReadyCatch = false;
            increaseBall();
            // Cleared so that ShotArea treats the next turn's first caught ball as the new player
            // position.
            shotarea.firstClone = false;
        }
    }

    public Vector2 takeDirection()
    {
        return direction.normalized;
    }

    public void increaseBall()
    {
        // Refills only when balls are missing; otherwise numberClonereturn is left unchanged.
        if (temp_numberclone > numberClone)
        {
            numberClone = temp_numberclone;
            numberClonereturn = 0; //reset number clone return
        }
    }

    public void callBallBack()
    {
        image.enabled = true; // show when callback
        // Retagging each clone as None makes FindWithTag("Clone") return null, which TurnToTrue
        // and the next shot both wait for. Trigger colliders stop the balls from colliding
        // physically.
        listClone = GameObject.FindGameObjectsWithTag("Clone");
        for (int i = 0; i < listClone.Length; i++)
        {
            listClone[i].tag = "None";
            listClone[i].GetComponent<CloneBall>().direction = Vector2.zero;
            listClone[i].GetComponent<CircleCollider2D>().isTrigger = true;
            listClone[i].GetComponent<CloneBall>().isCallBack = true;
        }
        isCallBack = true;
        shotarea.IsReadyCatch = true; // allow ball on ground catch player
    }
}
