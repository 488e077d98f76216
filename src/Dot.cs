using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One dot of the aim preview; a dot touching a brick hides itself and the dots after it.
/// </summary>
public class Dot : MonoBehaviour
{
    public int Index;
    public Vector3 worldPos;
    public Vector3 localScale;

    // Update is called once per frame
    void Update()
    {
        // TrajectoryLine sets only worldPos and localScale; the dot follows them.
        transform.position = worldPos;
        transform.localScale = localScale;
    }

    public void SetStateImg(bool state)
    {
        GetComponent<Image>().enabled = state;
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Enemy")
        {
            TrajectoryLine.instance.isHide[Index] = true;
            TrajectoryLine.instance.ReloadDotLine();
        }
    }

    private void OnTriggerExit2D(Collider2D target)
    {
        if (target.tag == "Enemy")
        {
            TrajectoryLine.instance.isHide[Index] = false;
            TrajectoryLine.instance.ReloadDotLine();
        }
    }
}
