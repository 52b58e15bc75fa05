/*
 * Scrolls a container vertically while the mouse is held on this object. A mouse move of more than
 * 5 pixels tweens the container by twice that move, at most once per 0.1 seconds. The result is
 * kept between the starting height and that height plus containerHeight minus the soft-clip
 * height.
 */
using Mathf = UnityEngine.Mathf;

public class AchievementsDragger : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform container;
	public float containerHeight;

	private UnityEngine.Vector3 initialPosition;
	private bool dragging = false;
	private float currentTime = 0;
	private UnityEngine.Vector3 limitPosition;

	private void Start()
	{
		// The starting position is the lowest y the container may reach.
		limitPosition = container.position;
	}

	// Update is called once per frame
	private void FixedUpdate()
	{
		if(dragging)
		{
			UnityEngine.Vector3 position = initialPosition - UnityEngine.Input.mousePosition;
			// Example: if the mouse rises 20 pixels, position.y is -20, so the target is the
			// container's y plus 40 before clamping; currentTime below zero means 0.1 s have
			// passed since the last move.
			if(currentTime < 0 && Mathf.Abs(position.y) > 5)
			{
				float newValue = UnityEngine.Mathf.Clamp(container.position.y - position.y*2, limitPosition.y, limitPosition.y + containerHeight - GetComponent<exSoftClip>().height);
				UnityEngine.Vector3 newPosition = new UnityEngine.Vector3(container.position.x, newValue, container.position.z);
				iTween.MoveTo(container.gameObject, newPosition, 1f);
				currentTime = .1f;
				initialPosition = UnityEngine.Input.mousePosition;
			}

			currentTime -= UnityEngine.Time.deltaTime;
		}
	}

	private void OnMouseDown()
	{
		currentTime = .1f;
		initialPosition = UnityEngine.Input.mousePosition;
		dragging = true;
	}

	private void OnMouseUp()
	{
		dragging = false;
	}

}
