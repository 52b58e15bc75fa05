/*
 * After StartFollow, moves toward target each physics step, confined to zones split at the widths
 * and heights boundaries. The clamp keeps 512 units horizontally and 384 vertically from each
 * inner zone edge, while the first zone's lower edge is used as is. Following pauses while
 * target's LevelWiner is enabled.
 */
using UnityEngine;

public class TargetFollower : MonoBehaviour {
	
	public int[] widths;
	public int[] heights;
	public GameObject target;
	
	private int widthIndex;
	private int heightIndex;
	
	private bool follow;
	
	private float xInc = 1;
	private float yInc = 1;
	
	// Use this for initialization
	void Awake () {
		// The last boundary becomes int.MaxValue, which the target never exceeds, so the index
		// stays at most Length-2 and index+1 is always valid.
		widths[widths.Length-1] = int.MaxValue;
		heights[heights.Length-1] = int.MaxValue;
	}
	
	void FixedUpdate() {
		
		if(target.GetComponent<LevelWiner>().enabled == true) {
			return;
		}
		
		if(!follow) {
			return;
		}
		
		float x = transform.position.x + (Mathf.Clamp(target.transform.position.x + 100, 
						widths[widthIndex] + 512*(widthIndex == 0 ? 0 : 1), 
						widths[widthIndex + 1] - 512) - transform.position.x)* xInc;
		float y = transform.position.y + (Mathf.Clamp(target.transform.position.y, 
						heights[heightIndex] + 384*(heightIndex == 0 ? 0 : 1), 
						heights[heightIndex + 1] - 384) - transform.position.y)* yInc;
			
		transform.position = new Vector3(x, y, transform.position.z);
		
		// A zone change resets the factor to 0, and it regrows by deltaTime up to 1. This eases
		// the move toward the new clamp over about a second instead of jumping.
		xInc = Mathf.Min(1, xInc + Time.deltaTime);
		yInc = Mathf.Min(1, yInc + Time.deltaTime);
		
		for(int i = widths.Length-1; i >= 0; i--) {
			if(target.transform.position.x > widths[i]) {
				if(widthIndex != i) {
					widthIndex = i;
					xInc = 0;
				}
				break;
			}	
		}
		for(int i = heights.Length-1; i >= 0; i--) {
			if(target.transform.position.y > heights[i]) {
				if(heightIndex != i) {
					heightIndex = i;
					yInc = 0;
				}
				break;
			}	
		}
		
	}
	
	public void StartFollow() {
		follow = true;
	}
}
