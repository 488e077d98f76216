using UnityEngine;

/// <summary>
/// A beam that moves along its direction and removes itself once it is 2000 units above or below
/// its parent's origin.
/// </summary>
public class LaserBeam_Vertical : MonoBehaviour
{

    [SerializeField] public int direction;
    [SerializeField] public float speed;

    // Update is called once per frame
    void Update()
    {
        // A direction of 1 moves down and -1 moves up, at speed units per second.
        transform.Translate((Vector2.up * -1) * direction * speed * Time.deltaTime);

        //Destroy when go off of screen
        if (this.transform.localPosition.y >= 2000 || this.transform.localPosition.y <= -2000)
        {
            Destroy(this.gameObject); // destroy itself
        }
    }
}
