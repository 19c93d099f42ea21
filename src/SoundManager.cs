/*
 * Central audio service reached through the static AudioManagement reference, which Start points
 * at this component. Four background-music sources are switched exclusively: each background Play
 * method stops all four first and then starts its own, so only that track is left playing. Stealth
 * music has its own source and is started and stopped separately from the background tracks. Every
 * short effect, from footsteps to UI clicks, goes through the single SFXPlayer via PlayOneShot, so
 * effects overlap instead of cutting each other off. Nearly every method does nothing unless the
 * SoundOnOff preference equals 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// Assigned in Start rather than Awake, so in the scene where this component first appears it
    /// is still null during other objects' Awake.
    /// </summary>
    [HideInInspector]
    public static SoundManager AudioManagement;

    [Header("Audio Players And Loops")]
    public AudioSource MenuBackgroundMusicPlayer;
    public AudioSource LevelSelectionBackgroundMusicPlayer;
    public AudioSource GameplayBackgroundMusicPlayer;
    public AudioSource StoryBgMusicPlayer;

    /// <summary>
    /// Shared by all one-shot effects. PlayOneShot layers clips on it, and Stop on it silences all
    /// of them at once.
    /// </summary>
    public AudioSource SFXPlayer;
    /// <summary>
    /// Kept apart from the four background sources, so StopAllBackgroundMusic leaves stealth music
    /// playing.
    /// </summary>
    public AudioSource PlayerStealthMusic;

    //Player Sounds
    [Header("Player Sounds")]
    public AudioClip PunchPlayerSound;
    public AudioClip KickPlayerSound;
    public AudioClip InvisibilitySound;
    public AudioClip PlayerExecuteSound;
    public AudioClip PlayerRightFootSound;
    public AudioClip PlayerLeftFootSound;
    public AudioClip PlayerHitSound;

    //Enemy Sounds
    [Header("Enemy Sounds")]
    public AudioClip EnemyAlertSound;
    public AudioClip EnemyFootStepSoundRight;
    public AudioClip EnemyFootStepSoundLeft;
    public AudioClip EnemyDieSoundStealth;
    public AudioClip EnemyDieSoundCombat;
    public AudioClip EnemyHitSound;
    public AudioClip EnemyPunchSound;
    public AudioClip EnemyKickSound;

    //Minigame Sounds
    [Header("Minigame Sounds")]
    public AudioClip LockPickWinSound;
    public AudioClip LockPickClickSound;
    public AudioClip DialerTouchSound;
    public AudioClip DialerSuccessSound;
    public AudioClip DialerFailureSound;

    //Environment Sounds
    [Header("Environment Sounds")]
    public AudioClip AlarmSound;
    public AudioClip LaserSound;

    //Game UI Sounds
    [Header("Game UI Sounds")]
    public AudioClip ClickSound;
    public AudioClip LevelWinMusic;
    public AudioClip LevelLoseMusic;

    #endregion

    public void Start()
    {
        // A second SoundManager that runs Start would replace this reference.
        AudioManagement = this;    
    }

    #region Player Background Audio Players

    public void PlayMenuBG()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so sound stays off until SoundOnOff has
        // been stored as 1. Any other stored value also counts as off.
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            print("Inside");
            // Stopping all four first keeps background tracks from stacking. Each background Play
            // method below uses the same order.
            StopAllBackgroundMusic();
            MenuBackgroundMusicPlayer.Play();
        }

    }

    public void PlayLevelSelectionBg()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            StopAllBackgroundMusic();
            LevelSelectionBackgroundMusicPlayer.Play();
        }
    }

    public void PlayGamePlayBg()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            StopAllBackgroundMusic();
            GameplayBackgroundMusicPlayer.Play();
        }
    }

    public void PlayStoryBgMusic()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            StopAllBackgroundMusic();
            StoryBgMusicPlayer.Play();
        }
    }

    /// <summary>
    /// Not gated on SoundOnOff, so it silences the background sources even when sound is switched
    /// off.
    /// </summary>
    public void StopAllBackgroundMusic()
    {
        MenuBackgroundMusicPlayer.Stop();
        LevelSelectionBackgroundMusicPlayer.Stop();
        GameplayBackgroundMusicPlayer.Stop();
        StoryBgMusicPlayer.Stop();
    }

    /// <summary>
    /// Win and lose music are one-shots on SFXPlayer, so they play over any background track still
    /// running, and StopAlarmSound cuts them off too.
    /// </summary>
    public void PlayGameWinSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(LevelWinMusic);
        }
    }

    public void PlayGameLoseSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(LevelLoseMusic);
        }
    }

    /// <summary>
    /// Unlike StopAllBackgroundMusic, this stop is skipped when SoundOnOff is not 1. Stop resets
    /// the playback position, so ResumeGamePlayBackGroundMusic plays the track again from its
    /// start.
    /// </summary>
    public void StopGamePlayBackGroundMusic()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            GameplayBackgroundMusicPlayer.Stop();
        }
    }

    public void ResumeGamePlayBackGroundMusic()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            GameplayBackgroundMusicPlayer.Play();
        }
    }

    /// <summary>
    /// Plays on its own source, so it layers on top of whichever background track is running.
    /// </summary>
    public void StartPlayingStealthMusic()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            PlayerStealthMusic.Play();
        }

    }
    public void StopPlayingStealthMusic()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            PlayerStealthMusic.Stop();
        }

    }

    #endregion

    #region Player Game UI Audio Players

    public void PlayClickSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(ClickSound);
        }

    }



    #endregion

    #region Player Sound Effects Players

    /// <summary>
    /// Each effect method below follows the same pattern: check SoundOnOff, then fire its clip once
    /// on SFXPlayer, overlapping anything already playing there.
    /// </summary>
    public void PlayRightFootSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(PlayerRightFootSound);
        }

    }

    public void PlayLeftFootSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(PlayerLeftFootSound);
        }

    }

    public void PlayPlayerPunchSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(PunchPlayerSound);
        }

    }

    public void PlayPlayerKickSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(KickPlayerSound);
        }

    }

    public void PlayInvisibilitySound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(InvisibilitySound);
        }

    }

    public void PlayPlayerExecuteSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(PlayerExecuteSound);
        }

    }

    public void PlayPlayerHitSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(PlayerHitSound);
        }

    }

    #endregion

    #region Enemy Sounds

    public void PlayEnemyAlertSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyAlertSound);
        }

    }

    public void PlayEnemyRightFootSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyFootStepSoundRight);
        }

    }

    public void PlayEnemyLeftFootSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyFootStepSoundLeft);
        }

    }

    public void PlayEnemyStealthDeadSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyDieSoundStealth);
        }

    }

    public void PlayEnemyCombatDeadSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyDieSoundCombat);
        }

    }

    public void PlayEnemyHitSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyHitSound);
        }

    }

    public void PlayEnemyPunchSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyPunchSound);
        }

    }

    public void PlayEnemyKickSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(EnemyKickSound);
        }

    }

    #endregion

    #region Minigame Sounds

    public void PlayLockPickWinSound()
    {

        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(LockPickWinSound);
        }
    }

    public void PlayLockPickClickSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(LockPickClickSound);
        }

    }

    public void PlayDialerTouchSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(DialerTouchSound);
        }

    }

    public void PlayDialerSuccessSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(DialerSuccessSound);
        }

    }

    public void PlayDialerFailureSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(DialerFailureSound);
        }

    }

    #endregion

    #region Environment Sounds

    public void PlayAlarmSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(AlarmSound);
        }

    }

    /// <summary>
    /// Stop halts the whole SFXPlayer source, so any other one-shot effect playing at that moment
    /// ends along with the alarm.
    /// </summary>
    public void StopAlarmSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.Stop();
        }

    }

    public void PlayLaserSound()
    {
        if (PlayerPrefs.GetInt("SoundOnOff") == 1)
        {
            SFXPlayer.PlayOneShot(LaserSound);
        }

    }

    #endregion
}
