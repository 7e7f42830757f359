/*
 * Wraps the sibling particle system so it starts stopped and empty, and each Play restarts it from
 * the beginning.
 */
using UnityEngine;

public class StunEffect : MonoBehaviour
{
    private ParticleSystem system;

    private void Awake()
    {
        system = GetComponent<ParticleSystem>();
        system.Stop();
        system.Clear();
    }

    public void Play()
    {
        system.Simulate(0);
        system.Play();
    }

    public void Stop()
    {
        system.Stop();
    }
}
