using System;
using Mathf = UnityEngine.Mathf;

/// <summary>
/// Steers the offset around targetPosition. Each frame it turns the heading by _rotation radians
/// per second toward the target, then advances along the heading at currentSpeed.
/// </summary>
public class EnemyCircularMove : UnityEngine.MonoBehaviour
{
	private float _rotation;
	private float _currentRotation;
	
	private void Start()
	{
		UnityEngine.Vector3 point = GetComponent<EnemyAI>().targetPosition;
		// Turn rate is random between π and 2π rad/s; the first heading points from the player
		// toward the target.
		_rotation = UnityEngine.Mathf.PI * (1 + UnityEngine.Random.value);
		_currentRotation = UnityEngine.Mathf.Atan2(point.y, point.x);
	}

	private void OnEnable()
	{
		transform.eulerAngles = new UnityEngine.Vector3(0,0,0);
	}

	// Update is called once per frame
	private void Update()
	{
		// currentSpeed serves both as step speed and as the heading vector's length.
		float radius = GetComponent<EnemyAI>().currentSpeed;
		UnityEngine.Vector3 currentPoint = GetComponent<EnemyAI>().currentPosition;
		UnityEngine.Vector3 circlePoint = GetComponent<EnemyAI>().targetPosition;

		UnityEngine.Vector2 vect0 = new UnityEngine.Vector2(UnityEngine.Mathf.Cos(_currentRotation)*radius,UnityEngine.Mathf.Sin(_currentRotation)*radius);
        UnityEngine.Vector2 vect1 = new UnityEngine.Vector2(currentPoint.x - circlePoint.x, currentPoint.y - circlePoint.y);
        // rot is the z part of the cross product; heading (1,0) with the enemy straight above the
        // target, (0,1), gives rot > 0, so the heading turns clockwise, down toward the target.
        float rot = (vect0.x * vect1.y) - (vect1.x * vect0.y);

        if(rot < 0) _currentRotation += _rotation * UnityEngine.Time.deltaTime;
        else _currentRotation -= _rotation * UnityEngine.Time.deltaTime;

        float vx = UnityEngine.Mathf.Cos(_currentRotation);
        float vy = UnityEngine.Mathf.Sin(_currentRotation);

		GetComponent<EnemyAI>().currentPosition += new UnityEngine.Vector3(vx, vy, 0)*radius*UnityEngine.Time.deltaTime;
	}
}
