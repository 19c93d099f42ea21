/*
 * Tracks player health on a slider and turns a drop to zero into a single revive offer, then a
 * death. ReducePlayerHealth lowers health and calls CheckPlayerHealth. The first time health is at
 * or below zero, that check pauses time and shows the rewarded box, which ReviveHealth,
 * DontReviveHealth or NoHealthVideoAvailable then closes. Once the offer is spent, the next check
 * (while once is true) fires the "Dead" trigger and, three seconds later, the lose screen.
 */
using UnityEngine;

using UnityEngine.UI;
 
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using GameAnalyticsSDK.Setup;
using GameAnalyticsSDK.State;
using GameAnalyticsSDK.Wrapper;
using GameAnalyticsSDK.Net;
using UnityEngine.SceneManagement;

public class PlayerHealthFunctionality : MonoBehaviour {


    public Slider HealthSlider;

    public int PlayerHealth;

    public Animator PlayerAnimator;

    public bool once;

    public GameObject HealthRewardedVideoBox;
    public GameObject HealthNotAvailableText;

    public bool HealthVideoOnce=true;

	public void ReducePlayerHealth(int damage)
    {
        // Health is not clamped, so 30 with damage 50 gives -20.
        PlayerHealth = PlayerHealth - damage;
        HealthSlider.value = PlayerHealth;
        CheckPlayerHealth();
    }

 public void CheckPlayerHealth()
    {
        if (PlayerHealth <= 0)
        {
            if (HealthVideoOnce)
            {
                HealthVideoOnce = false;
                ShowHealthRewardedBox();
            }
            else
            {
                if (once)
                {
                    PlayerAnimator.SetTrigger("Dead");
                    Invoke("Dead", 3);
                    once = false;
                }
            }
        }
    }

    /// <summary>
    /// The strict &lt; 0 means health of exactly 0 never triggers this death. This path also skips
    /// the revive offer.
    /// </summary>
    public void ElectrocutedDeath()
    {
        if (PlayerHealth < 0)
        {
            if (once)
            {
                PlayerAnimator.SetTrigger("Electrocuted");
                Invoke("Dead", 3);
            }
            once = false;
          
        }
    }

    void Dead()
    {
        UIManager.instance.ShowLoseScreen();
    }

    public void ShowHealthRewardedBox()
    {
        // Scaled time stops here, so Invokes and physics stay paused until one of the box's
        // buttons restores it.
        Time.timeScale = 0;
        HealthRewardedVideoBox.SetActive(true);
    }

    public void ReviveHealth()
    {
        // Revive always restores 100, whatever the health was, and ends the offer's pause.
        PlayerHealth =100;
        HealthSlider.value = PlayerHealth;
        HealthRewardedVideoBox.SetActive(false);
        Time.timeScale = 1;
    }

    public void DontReviveHealth()
    {
        HealthRewardedVideoBox.SetActive(false);
        // Time runs again, and the offer is spent, so the death and its lose screen follow.
        Time.timeScale = 1;
        CheckPlayerHealth();
    }

    /// <summary>
    /// Health is not checked again here. It stays at or below zero, and the next ReducePlayerHealth
    /// call goes to the death branch.
    /// </summary>
    public void NoHealthVideoAvailable()
    {
        HealthRewardedVideoBox.SetActive(false);
        HealthNotAvailableText.SetActive(true);
        // The scaled-time Invoke needs time running to remove the text.
        Time.timeScale = 1;
        Invoke("RemoveHealthText",2);
    }

    public void RemoveHealthText()
    {
        HealthNotAvailableText.SetActive(false);
    }
}
