using System;
using System.Collections.Generic;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// Pools 10 inactive instances per prefab, parented to this object. getAvailableParticle resets and
/// returns the first inactive one, or null when all ten are active.
/// </summary>
public class FeathersSpawner : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] particlesGO;
	private Dictionary<UnityEngine.GameObject, UnityEngine.GameObject[]> _particles;
	
	private void Start()
	{
		_particles = new Dictionary<UnityEngine.GameObject, UnityEngine.GameObject[]>();

		for(int j=0;j<particlesGO.Length;j++)
		{
			_particles[particlesGO[j]] = new UnityEngine.GameObject[10];

			for(int i=0;i<_particles[particlesGO[j]].Length;i++)
			{
				_particles[particlesGO[j]][i] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(particlesGO[j]);
				_particles[particlesGO[j]][i].transform.parent = transform;
				_particles[particlesGO[j]][i].active = false;
			}
		}
	}

	public UnityEngine.GameObject getAvailableParticle(UnityEngine.GameObject type)
	{
		// type must be one of the particlesGO prefabs, otherwise the dictionary throws
		// KeyNotFoundException.
		UnityEngine.GameObject[] particles = _particles[type];

		for(int i=0;i<particles.Length;i++)
		{
			if(!particles[i].active)
			{
				particles[i].GetComponent<ParticleDeactivator>().reset();
				return particles[i];
			}
		}

		return null;
	}
}
