using UnityEngine;

/// <summary>
/// Moves a laser beam fired by the skill volley; each beam that hits an enemy or leaves the screen
/// counts toward the seven that end the volley.
/// </summary>
public class LaserBeam_Skill01 : MonoBehaviour
{

    [SerializeField] public int direction;
    [SerializeField] public float speed;
    private bool counted; // a beam counts once, though Destroy waits for the end of the frame

    // Update is called once per frame
    void Update()
    {
        // With direction set to -1 by Skill, the beam travels upward.
        transform.Translate((Vector2.up * -1) * direction * speed * Time.deltaTime);

        //Destroy when go off of screen
        if (this.transform.localPosition.y >= 1200)
        {
            CheckSkillCount();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            CheckSkillCount();
        }
    }

    private void CheckSkillCount()
    {
        if (counted)
        {
            return;
        }
        counted = true;
        Skill.instance.count += 1;
        // Seven beams are spawned per volley, so the seventh to finish restores the player and
        // lets the turn close.
        if (Skill.instance.count >= 7)
        {
            Player.instance.image.enabled = true;
            Player.instance.isCallBack = true;
            ShotArea.instance.IsReadyCatch = true; // allow ball on ground catch player
        }
        Destroy(this.gameObject); // destroy itself
    }
}
