/*
 * Listens for the sibling position swapper. After each jump, it sets the sprite frame to the index
 * of the highest of three distance thresholds that the new x exceeds.
 */
using UnityEngine;

public class OutScreenTextureSwaper : MonoBehaviour {
	
	public DataContainer dataContainer;
	
	private float[] _distances = new float[3];
	
	// Use this for initialization
	void Start () {
		_distances[0] = dataContainer.getVariable("launch_point");
		_distances[1] = dataContainer.getVariable("grass_land_limit");
		_distances[2] = dataContainer.getVariable("candy_kindom_limit");
		
		GetComponent<OutScreenPositionSwaper>().positionSwapSignal += _onPositionSwap;
	}
	
	void _onPositionSwap() {
		
		// An x between the second and third thresholds selects frame 1; at or below all three
		// thresholds, the frame is left as it is.
		for(int i = _distances.Length-1; i>=0; i--) {
			if(transform.position.x>_distances[i]) {
				exSpriteAnimation esa = GetComponent<exSpriteAnimation>();
				esa.SetFrame(esa.GetCurrentAnimation().name, i);
				break;
			}
		}
	}
}
