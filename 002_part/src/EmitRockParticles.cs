/*
 * Starts rock particle emission on a repeating timer and stops it, cancelling the timer before
 * turning emission off.
 */
using UnityEngine;

public class EmitRockParticles : MonoBehaviour
{
    public ParticleEmitter rockParticles;

    #region -- PUBLIC METHODS --

    public void EmitTheParticles()
    {
        // First call after 0.3 seconds, then every 0.5 seconds.
        InvokeRepeating("StartParticles", 0.3f, 0.5f);
    }

    public void StartParticles()
    {
        rockParticles.emit = true;
    }

    public void StopParticles()
    {
        rockParticles.emit = false;
    }

    public void StopEmittingParticles()
    {
        CancelInvoke("StartParticles");
        StopParticles();
    }

    #endregion
}
