/*
 * Catches returning clone balls and moves the player to where the first one of a turn lands.
 * Update slides the player toward tempPos by at most 0.5 units per frame. On a clone's first hit,
 * it bumps Player.numberClonereturn and destroys the ball after 0.5 s. Player resets IsReadyCatch
 * and firstClone at the start of each turn.
 */
using UnityEngine;

public class ShotArea : MonoBehaviour
{
    //make instance
    public static ShotArea instance;
    public GameObject player;
    public bool firstClone;
    public Vector2 tempPos;
    public Vector3 temp;
    public bool IsReadyCatch;
    // Start is called before the first frame update
    void Start()
    {
        // tempPos starts at the player's own position, so Update holds the player still until a
        // ball lands.
        tempPos = player.transform.position;
        temp = player.transform.position;
        MakeInstance();
    }

    private void MakeInstance()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        player.transform.position = Vector2.MoveTowards(player.transform.position, tempPos, 0.5f);
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Clone")
        {
            CloneBall cloneBall = target.GetComponent<CloneBall>();
            if (cloneBall.IsCollision)
            {
                if ((cloneBall.moveTowardToPlayer == false) && (firstClone == false))
                {
                    cloneBall.moveTowardToPlayer = true;
                    // Beyond ±430 in local x, the player is placed at ±4 world units instead; 400
                    // / 100 is integer division and gives exactly 4.
                    if (target.transform.localPosition.x <= -430)
                    {
                        tempPos = new Vector2(-400 / 100, temp.y);
                    }
                    else if (target.transform.localPosition.x >= 430)
                    {
                        tempPos = new Vector2(400 / 100, temp.y);
                    }
                    else
                        tempPos = new Vector2(target.transform.position.x, temp.y);
                    Player.instance.numberClonereturn++;
                    firstClone = true;
                    cloneBall.direction = Vector2.zero;
                    Destroy(target.gameObject, .5f);
                }
                else if ((cloneBall.moveTowardToPlayer == false) && (firstClone == true))
                {
                    cloneBall.moveTowardToPlayer = true;
                    Player.instance.numberClonereturn++;
                    cloneBall.direction = Vector2.zero;
                    Destroy(target.gameObject, .5f);
                }
                IsReadyCatch = true; // enable catch player
            }
        }
    }
}
