using System;
using System.Collections.Generic;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// Emits pooled particles behind a moving body. Leaving a trigger or collider that has a
/// ParticleContainer copies its particle type, count, radius and velocity ratio and plays its
/// sound. Each physics step at speed 10 or more then places one particle randomly near the body
/// with a share of its velocity, until qty reaches zero.
/// </summary>
public class MyParticleEmitter : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] particlesGO;
	private Dictionary<UnityEngine.GameObject, UnityEngine.GameObject[]> _particles;
	
	public UnityEngine.GameObject particle;
	public int qty;
	public float velocityRatio;
	public int radius = 20;

	private void Start()
	{
		_particles = new Dictionary<UnityEngine.GameObject, UnityEngine.GameObject[]>();
		
		for(int j=0;j<particlesGO.Length;j++)
		{
			_particles[particlesGO[j]] = new UnityEngine.GameObject[10];
			
			for(int i=0;i<_particles[particlesGO[j]].Length;i++)
			{
				_particles[particlesGO[j]][i] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(particlesGO[j]);
				_particles[particlesGO[j]][i].active = false;
			}
		}
	}

	private void FixedUpdate()
	{
		if(qty <= 0) return;
		if(rigidbody.velocity.magnitude < 10) return;

		// Slots cycle by qty % 10, e.g. qty 23 uses slots 3, 2, 1, 0, 9 and so on; a slot still
		// playing is restarted by reset, and particle must be a prefab from particlesGO.
		UnityEngine.GameObject pType = _particles[particle][qty % 10];

		// x and y fall between -radius and radius (a 40-unit square for radius 20), z between -0.5
		// and 0.5.
		pType.transform.position = transform.position + new UnityEngine.Vector3(UnityEngine.Random.value*(radius*2) - radius, UnityEngine.Random.value*(radius*2) - radius, UnityEngine.Random.value-.5f);
		pType.transform.eulerAngles = new UnityEngine.Vector3(0, 0, UnityEngine.Random.value*360);
		
		pType.rigidbody.velocity = rigidbody.velocity*velocityRatio;
		pType.GetComponent<ParticleDeactivator>().reset();
		qty--;
	}
	
	private void OnTriggerExit(UnityEngine.Collider collider)
	{
		_setParticleEmitter(collider.gameObject.GetComponent<ParticleContainer>());
	}
	
	private void OnCollisionExit(UnityEngine.Collision collision)
	{
		_setParticleEmitter(collision.gameObject.GetComponent<ParticleContainer>());
	}

	private void _setParticleEmitter(ParticleContainer pc)
	{
		if(pc == null) return;

		particle = pc.particle;
		qty = pc.qty;
		radius = pc.radius;
		velocityRatio = pc.velocityRatio;
		
		// An empty sound name means no sound is played.
		if(pc.sound != string.Empty)
		{
			SoundManager.Instance.playFreeSound(pc.sound, transform.position);
		}
	}
}
