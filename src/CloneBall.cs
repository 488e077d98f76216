using UnityEngine;

/// <summary>
/// A ball of the volley: flies along the aim and bounces off what it touches; once caught or
/// recalled it goes to the player.
/// </summary>
public class CloneBall : MonoBehaviour
{
    public bool IsCollision;
    public bool moveTowardToPlayer;
    public bool isCallBack;
    public Vector2 direction;
    public float speed = 15f;

    // Start is called before the first frame update
    void Start()
    {
        direction = Player.instance.takeDirection();
    }

    // Update is called once per frame
    void Update()
    {
        if (moveTowardToPlayer || isCallBack)
        {
            transform.position = Vector2.MoveTowards(transform.position, Player.instance.transform.position, speed * Time.deltaTime);
            // ShotArea removes the caught balls; a recalled ball removes itself at the player.
            if (isCallBack && (transform.position == Player.instance.transform.position))
            {
                Destroy(gameObject);
            }
        }
        else
        {
            transform.Translate(direction * speed * Time.deltaTime);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The engine gives no bounce, so the ball reflects its own direction.
        IsCollision = true;
        direction = Vector2.Reflect(direction, collision.contacts[0].normal);
    }
}
