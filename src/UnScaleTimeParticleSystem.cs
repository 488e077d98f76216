using UnityEngine;

/// <summary>
/// Keeps a particle system running while the game is paused by time scale.
/// </summary>
public class UnScaleTimeParticleSystem : MonoBehaviour
{
    private ParticleSystem explosion;
    // Start is called before the first frame update
    void Start()
    {
        explosion = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Below 0.01 the normal update barely moves, so it is stepped by real time instead.
        if (Time.timeScale < 0.01f)
        {
            explosion.Simulate(Time.unscaledDeltaTime, withChildren: true, restart: false);
        }
    }
}
