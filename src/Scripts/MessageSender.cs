using Mathf = UnityEngine.Mathf;

/// <summary>
/// Send only writes the six fields to the Unity log, after a fixed prefix and separated by " | ".
/// </summary>
public class MessageSender : UnityEngine.MonoBehaviour
{
	public static void Send(string eventName, string eventDetail, string section, string owner, string custom8, string custom9)
	{
		UnityEngine.Debug.Log("Unity3D Android: "+eventName+" | "+eventDetail+" | "+section+" | "+owner+" | "+custom8+" | "+custom9);
	}
}
