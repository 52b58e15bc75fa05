using UnityEngine;

public class AchievementsScroller : MonoBehaviour
{
	public Transform container;
	public int lines;
	public float lineHeight;
	public CommonButton upButton;
	public CommonButton downButton;

	/// <summary>
	/// Target step index; the button checks keep clicks from moving it outside 0..lines.
	/// </summary>
	private int line = 0;

	private Vector3 initialPosition;

	void Start()
	{
		// Base position sits 12.5 units below the container's start; the target y is this base
		// plus line * lineHeight.
		initialPosition = container.localPosition - new Vector3(0 , 12.5f , 0);

		upButton.clickSignal += onUpClick;
		downButton.clickSignal += onDownClick;

		// Line starts at 0, so the down button is hidden and its collider turned off so it cannot
		// be clicked.
		downButton.GetComponent<Renderer>().enabled = false;
		downButton.GetComponent<BoxCollider>().enabled = false; 
	}

	void Update()
	{
		Vector3 destiny = new Vector3 (container.localPosition.x, initialPosition.y + line * lineHeight, container.localPosition.z); 
		// Moves a fraction deltaTime*4 of the remaining gap each frame: 100 units away at
		// deltaTime 0.02 gives a step of 8. The step is then clamped to ±20 and kept only on y.
		Vector3 velocity = (destiny - container.transform.localPosition) * (Time.deltaTime*4); 
		velocity = new Vector3 (0, Mathf.Clamp (velocity.y, -20f, 20f), 0);
		container.transform.localPosition += velocity;

	}

	private void onUpClick(CommonButton target)
	{
		line++;
		checkButtonsState();
	}

	private void onDownClick(CommonButton target)
	{
		line--;
		checkButtonsState();
	}

	private void checkButtonsState()
	{
		upButton.GetComponent<Renderer>().enabled = line < lines;
		upButton.GetComponent<BoxCollider>().enabled = line < lines;

		downButton.GetComponent<Renderer>().enabled = line > 0;
		downButton.GetComponent<BoxCollider>().enabled = line > 0;
	}
}
