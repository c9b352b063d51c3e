/*
 * Moves this singleton's particle emitter to a given position, switches emission on, then off
 * again after 0.7 seconds.
 */
using UnityEngine;

public class EmitParticles : Singleton<EmitParticles>
{
    #region --EMIT METHODS --

    public void EmitStarParticles(Vector3 pos)
    {
        transform.position = pos;
        particleEmitter.emit = true;
        Invoke("StopEmittingParticles", 0.7f);
    }

    public void StopEmittingParticles()
    {
        particleEmitter.emit = false;
    }

    #endregion
}
