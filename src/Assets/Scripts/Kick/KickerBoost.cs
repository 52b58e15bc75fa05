/*
 * Handles Jake's slow-motion kick window. Each entry counts a kick, checks the kick achievements
 * and slows time. kick then pushes Finn, restores normal time and hands over to fall, and Update
 * does the same if Finn stops flying first.
 */
using UnityEngine;

public class KickerBoost : MonoBehaviour {

    public Vector3 force;

    /// <summary>
    /// Kept on the component, so it counts every entry into boost and is compared with each kick
    /// achievement's trigger.
    /// </summary>
    private int count;

    private void OnEnable() {
        BroadcastMessage("PlayCurrent");

        count++;
        GetComponent<KickerAI>().achievementsManager.checkAchivement("achievement_kick", count);
        GetComponent<KickerAI>().achievementsManager.checkAchivement("achievement_kick2", count);
        GetComponent<KickerAI>().achievementsManager.checkAchivement("achievement_kick3", count);
        GetComponent<KickerAI>().achievementsManager.checkAchivement("achievement_kick4", count);

        if (GetComponent<KickerAI>().player.GetComponent<FinnScript>().isOnFire()) {
            // Time runs slower when Finn is on fire, and kick and Update both set it back to 1.
            Time.timeScale = 0.6f;
        }else{
            Time.timeScale = 0.66f;
        }

        GCAchievements.report(GCAchievements.KICKS, count);
    }

    public void kick() {
        if (GetComponent<KickerAI>().player.GetComponent<FinnScript>().isFlying()) {
            float newX = GetComponent<KickerAI>().player.rigidbody.velocity.x + force.x;
            // The vertical result is floored at 0, so a kick never sends Finn downward: velocity
            // (400, −300) with force (200, 100) gives (600, 0), and on fire x becomes 1800.
            float newY = Mathf.Max(GetComponent<KickerAI>().player.rigidbody.velocity.y + force.y, 0);

            if (GetComponent<KickerAI>().player.GetComponent<FinnScript>().isOnFire()) {
                newX *= 3;
                GetComponent<KickerAI>().player.GetComponent<FinnScript>().Explode();
                SoundManager.Instance.playSound("uberKick", GetComponent<KickerAI>().player.audio);
            }else if (GetComponent<KickerAI>().player.GetComponent<FinnScript>().canCollideWithHelpers()) {
                GetComponent<KickerAI>().player.GetComponent<FinnScript>().Fly();
                SoundManager.Instance.playSound("kick", GetComponent<KickerAI>().player.audio);
            }

            GetComponent<KickerAI>().player.rigidbody.velocity = new Vector3(newX, newY, 0);
        }

        Time.timeScale = 1;
        GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.FALL_STATE);
    }

    private void Update() {
        if (!GetComponent<KickerAI>().player.GetComponent<FinnScript>().isFlying()) {
            BroadcastMessage("ChangeAndStop", "JakeJumpAndKick");
            Time.timeScale = 1;
            GetComponent<KickerAI>().fsm.changeToGroup(KickerAI.FALL_STATE);
        }
    }
}
