/*
 * On enable, spawns the GameOut object as a child of the main camera at local depth 5. One second
 * later it sends a message and calls FinnScript.crashSignal. Each frame it eases horizontal
 * velocity toward 3500 and vertical velocity toward 0.
 */
using UnityEngine;
using System.Collections;

public class LevelWiner:MonoBehaviour {
	
	public GameObject GameOut;
	
	void Start() {
	
	}
	
	void OnEnable() {
		GameObject thisGO=(GameObject)Instantiate(GameOut,new Vector3(0,0,0),Quaternion.identity);
		thisGO.transform.parent=Camera.mainCamera.transform;
		thisGO.transform.localPosition=new Vector3(0,0,5);
		StartCoroutine("win");
	}
	
	IEnumerator win() {
		yield return new WaitForSeconds(1);
		MessageSender.Send("BGO_APP_PAGEVIEW", "Ice King", "Game", string.Empty, "AYAKM", "CN");
		GetComponent<FinnScript>().crashSignal();
	}
	void Update() {
	
		// Each frame closes 10% of the gap, so vx 1500 becomes 1700.
		float vx=rigidbody.velocity.x+(3500-rigidbody.velocity.x)*0.1f;
		float vy=rigidbody.velocity.y+(0-rigidbody.velocity.y)*0.2f;
		
		rigidbody.velocity=new Vector3(vx,vy,0);
		float angle=Mathf.Atan2(rigidbody.velocity.y,rigidbody.velocity.x)*180/Mathf.PI;
		if(rigidbody.velocity.magnitude>10) {
			transform.eulerAngles=new Vector3(0,0,angle);
		}
		
	}
}
