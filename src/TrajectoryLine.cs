/*
 * Draws a 25-dot aiming guide and turns the Plant object toward the drag while Run is false and
 * the game is not paused. Awake builds the dots under a hidden dot_parent. mouseLine converts the
 * press and the mouse position to world points, sets Direction to start minus end and
 * DistanceOfDrag to their gap, and DrawDotLine lays the dots along Direction from this object.
 * Player reads DistanceOfDrag to decide when its own angle checks apply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrajectoryLine : MonoBehaviour
{
    //make instance
    public static TrajectoryLine instance;
    public CircleCollider2D col;

    public GameObject Plant;
    public Camera cam;

    public Transform dot_parent;
    public GameObject dot_prefab;
    public List<Dot> dots;
    public int amountOfBall = 25; //max draw ball = 25

    public Vector3 StartPos;
    public Vector3 EndPos;
    public Vector3 NewPos;
    public Vector3 Direction;

    public int Index;
    public float RayCast_size;
    public float Distance;
    public float DistanceOfDrag;
    public float DistanceLimit;

    public bool isEnemy;
    /// <summary>
    /// One flag per dot, sized in createDotLine; ReloadDotLine shows dots only up to the first true
    /// entry.
    /// </summary>
    public bool[] isHide;
    
    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Awake()
    {
        cam = Camera.main;
        col = GetComponent<CircleCollider2D>();
        RayCast_size = col.bounds.size.x;
        dot_parent.gameObject.SetActive(false);
        createDotLine();
        // Set after the dots exist, so that at start no dot is cut off.
        Index = dots.Count;
        MakeInstance();
    }

    // Update is called once per frame
    void Update()
    {
        if (GamePlayController.instance.isPauseLose == false)
        {
            mouseLine();
        }
    }

    private void createDotLine()
    {
        for (int i = 0; i < amountOfBall; i++)
        {
            GameObject dot_obj = Instantiate(dot_prefab, this.transform.position, Quaternion.identity, dot_parent);
            dot_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            dot_obj.GetComponent<Dot>().Index = i;
            dots.Add(dot_obj.GetComponent<Dot>());
        }

        isHide = new bool[dots.Count];
    }

    private void HideDotLine()
    {
        isEnemy = false;
        for (int i = 0; i < dots.Count; i++)
        {
            dots[i].worldPos = this.transform.position;
            dots[i].transform.position = this.transform.position;
        }
        dot_parent.gameObject.SetActive(false);
        // Player checks this value during its drag, so zeroing it stops those checks until the
        // next measurement.
        DistanceOfDrag = 0;
    }

    private void ShowDotLine()
    {
        dot_parent.gameObject.SetActive(true);
    }

    private void DrawDotLine()
    {
        for (int i = 0; i < dots.Count; i++)
        {
            // Distance follows the drag only up to 5, which caps the line length. Example: at a
            // drag of 4, dot i sits (i+1)*0.48 units out with scale 0.4, and the last dot is 12
            // units away. Once past 5, Distance keeps its last value of at most 5.
            if (DistanceOfDrag <= 5)
            {
                Distance = DistanceOfDrag;
            }

            dots[i].worldPos = this.transform.position + Direction.normalized * Distance * (i + 1) * 0.12f;
            dots[i].localScale = new Vector3(1, 1, 1) * Distance * 0.1f;
        }
    }

    public void ReloadDotLine()
    {
        int count = 0;
        // Index becomes the first dot flagged in isHide, or the full count when none is flagged.
        // Example: with a first true at index 7, dots 0 to 6 are shown and dots 7 to 24 are
        // hidden.
        for (int i = 0; i < isHide.Length; i++)
        {
            if (isHide[i] == true)
            {
                Index = i;
                break;
            }
            count += 1;
        }

        if (count == isHide.Length)
        {
            Index = dots.Count;
        }

        for (int i = 0; i < Index; i++)
        {
            dots[i].SetStateImg(true);
        }

        for (int i = Index; i < dots.Count; i++)
        {
            dots[i].SetStateImg(false);
        }
    }

    private void mouseLine()
    {
        if (GamePlayController.instance.Run == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                StartPos = cam.ScreenToWorldPoint(Input.mousePosition);
                EndPos = new Vector2(2, 5);
                Direction = StartPos - EndPos;
                Plant.transform.rotation = Quaternion.Euler(new Vector3(Plant.transform.rotation.x, Plant.transform.rotation.y, Vector2.Angle(Direction, new Vector2(300, 0))));

                DrawDotLine();
                ShowDotLine();

            }
            if (Input.GetMouseButtonUp(0))
            {
                EndPos = cam.ScreenToWorldPoint(Input.mousePosition);
                Direction = StartPos - EndPos;
                Plant.transform.rotation = Quaternion.Euler(new Vector3(Plant.transform.rotation.x, Plant.transform.rotation.y, Vector2.Angle(Direction, new Vector2(300, 0))));
                DistanceOfDrag = Vector2.Distance(StartPos, EndPos);

                DrawDotLine();

                if (DistanceOfDrag >= 2.5f) //minimum drag length to activate trajectory line
                {
                    if (Player.instance.limitAngle <= 5f)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.limitAngle >= 175f)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.direction.y < 0)
                    {
                        HideDotLine();
                    }
                }

                // Whatever the checks above decide, every release hides the line and resets
                // DistanceOfDrag to 0.
                HideDotLine();
            }
            // GetMouseButton is also true on the press frame, and these are separate ifs. So this
            // branch replaces the press branch's fixed (2, 5) end point with the mouse position on
            // that same frame.
            if (Input.GetMouseButton(0))
            {
                EndPos = cam.ScreenToWorldPoint(Input.mousePosition);
                Direction = StartPos - EndPos;
                Plant.transform.rotation = Quaternion.Euler(new Vector3(Plant.transform.rotation.x, Plant.transform.rotation.y, Vector2.Angle(Direction, new Vector2(300, 0))));
                DistanceOfDrag = Vector2.Distance(StartPos, EndPos);

                DrawDotLine();

                // Once hidden here, the line stays hidden for the rest of the drag, since only the
                // press branch shows dot_parent again.
                if (DistanceOfDrag >= 2.5f) //minimum drag length to activate trajectory line
                {
                    if (Player.instance.limitAngle <= 5f)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.limitAngle >= 175f)
                    {
                        HideDotLine();
                    }
                    else if (Player.instance.direction.y < 0)
                    {
                        HideDotLine();
                    }
                }

            }
        }
    }
}
