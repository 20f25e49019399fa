/*
 * Every collision emits a burst of NumberOfParticles particles from the attached particle system.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class EmitParticlesOnHit : MonoBehaviour {
	
	public int NumberOfParticles = 30;
	
	void OnCollisionEnter (Collision c) {
		particleSystem.Emit (NumberOfParticles);
	}
}
