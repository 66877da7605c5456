using UnityEngine;

/// <summary>
/// If placed and assigned on a game object, this script will clear the assigned particle systems
/// when the object is disabled.
/// </summary>
///
public class OnDisableDestroyParticles : MonoBehaviour
{
    public ParticleSystem[] particleSystems;
    
    void OnDisable()
    {
        DestroyParticles();
    }
    
    public void DestroyParticles()
    {
        if (particleSystems != null && particleSystems.Length > 0)
        {
            for(int i = 0; i < particleSystems.Length; i++)
            {
                // Clear removes the live particles at once. Every slot in the array must be
                // assigned.
                particleSystems[i].Clear();
            }           
        }
    }
}
