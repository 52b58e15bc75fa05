using Mathf = UnityEngine.Mathf;

/// <summary>
/// Both close buttons of the credits scene load CNMenu; they respond only after Start has
/// subscribed them.
/// </summary>
public class CNCredits : UnityEngine.MonoBehaviour
{
	public CommonButton btnClose;
	public CommonButton btnClose2;

	private void Start()
	{
		btnClose.clickSignal += onCloseClick;
		btnClose2.clickSignal += onCloseClick;
	}

	// BUTTON METHODS //
	private void onCloseClick(CommonButton target)
	{
		UnityEngine.Application.LoadLevel("CNMenu");
	}
}
