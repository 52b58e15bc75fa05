/*
 * Handles Jake's opening punt. Start reads the launch power range and shows a tutorial, and launch
 * stores the power ratio and picks the animation. PlayPuntAudio, MakeContact and EndContact then
 * use that ratio to choose the sound, push Finn and Jake, and hand over to follow with the camera
 * tracking.
 */
using UnityEngine;

public class KickerLaunch : MonoBehaviour {

    private const int MISSION_TUTORIAL_TURN = 2;
    private const float MAX_POWER_REQUIRED = 0.95f;

    public float angle;
    public KickDelegator kickSignal;

    private float _minPower;
    private float _maxPower;
    private float _ratio;

	void Start() {
        _minPower = GetComponent<KickerAI>().dataContainer.getUpgrade("JakeLaunchUpgrade")["minPower"];
        _maxPower = GetComponent<KickerAI>().dataContainer.getUpgrade("JakeLaunchUpgrade")["maxPower"];

        // On turn 2 the mission tutorial is shown instead of the punt tutorial.
        if (PlayerPrefs.GetInt("turnNum") == KickerLaunch.MISSION_TUTORIAL_TURN) {
            GetComponent<KickerAI>().tutorialsManager.showTutorial("tutorial_mission");
        }else{
            GetComponent<KickerAI>().tutorialsManager.showTutorial("tutorial_punt");
        }
	}

    public void launch(float ratio) {
        _ratio = ratio;
        MessageSender.Send("Click", "Kick Finn", "Home or Game", string.Empty, "AYAKM", "CN");

        // A super punt needs a ratio above 0.95 and the JakeLaunchUpgradeMaxed key, and
        // PlayPuntAudio uses the same test to pick the matching sound.
        if (_ratio > MAX_POWER_REQUIRED && PlayerPrefs.HasKey("JakeLaunchUpgradeMaxed")) {
            BroadcastMessage("Change", "JakeSuperPunt");
            GetComponent<KickerAI>().achievementsManager.achieve("achievement_maxPower");
            GCAchievements.report(GCAchievements.MAX_PUNT);
        }else{
            BroadcastMessage("Change", "JakePunt");
        }
    }

    public void StartLaunchIntro() {
        kickSignal();
    }

    public void PlayPuntAudio() {
        if (_ratio > MAX_POWER_REQUIRED && PlayerPrefs.HasKey("JakeLaunchUpgradeMaxed")) {
            SoundManager.Instance.playSound("puntMax", GetComponent<KickerAI>().player.audio);
        }else{
            SoundManager.Instance.playSound("punt", GetComponent<KickerAI>().player.audio);
        }
    }

    public void MakeContact() {
        // Power is interpolated between the upgrade limits, scaled by 500 and split along angle,
        // given in degrees: with minPower 2, maxPower 6 and ratio 0.5 the module is 2000, so at
        // 45° Finn gets about (1414, 1414).
        float module = (_minPower + _ratio * (_maxPower - _minPower)) * 500;
        Vector3 v = new Vector3(Mathf.Cos(angle * Mathf.PI / 180) * module, Mathf.Sin(angle * Mathf.PI / 180) * module, 0);

        // Jake's own push is fixed and does not depend on the ratio.
        this.rigidbody.AddForce(new Vector3(3000, 8000, 0));
        GetComponent<KickerAI>().player.rigidbody.AddForce(v);
        GetComponent<KickerAI>().player.BroadcastMessage("Launch");
    }

    public void EndContact() {
        Camera.mainCamera.BroadcastMessage("StartFollow");
        GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.FOLLOW_STATE);
    }

    private void OnDestroy() {
        // Drops the delegate reference when Jake is destroyed.
        kickSignal = null;
    }

    public delegate void KickDelegator();
}
