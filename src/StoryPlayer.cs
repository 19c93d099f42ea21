/*
 * Plays a cutscene as a sequence of shots, showing one camera and one subtitle at a time. It then
 * loads the level-selection scene asynchronously while a filler image tracks progress. The story
 * coroutine and the skip button both start the same load, and asyncLevelLoad is set once a load
 * has begun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryPlayer : MonoBehaviour {

    /// <summary>
    /// Parallel arrays: shot i uses Cameras[i], Subtitles[i] and Times[i] seconds, so Subtitles and
    /// Times need at least as many entries as Cameras.
    /// </summary>
    public GameObject[] Cameras;
    public float[] Times;
    public string[] Subtitles;

    public Text SubtitleText;

    public Transform LoadingDailog;
    public Image LoadingFiller;
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
   
    // Use this for initialization
    void Start()
    {
        // Started by name so that SkipButton's StopCoroutine with the same string can stop it.
        StartCoroutine("StartStory");
        SoundManager.AudioManagement.StopAllBackgroundMusic();
        SoundManager.AudioManagement.PlayStoryBgMusic();
    }

    public IEnumerator StartStory()
    {
        for (int i = 0; i < Cameras.Length; i++)
        {
            Cameras[i].SetActive(true);
            SubtitleText.text = Subtitles[i];
            yield return new WaitForSeconds(Times[i]);
            Cameras[i].SetActive(false);
        }
        // After the last shot the level-selection scene loads. SkipButton stops the story and starts
        // the same load early.
        StartCoroutine(Loading("LevelSelection"));
    }

    private void FixedUpdate() {
        try
        {
            if (asyncLevelLoad != null)
           { 
                // Progress runs from 0 to 1, the same range fillAmount uses, so it is copied
                // straight across.
                LoadingFiller.fillAmount = asyncLevelLoad.progress;
           }
        }
        catch (System.NullReferenceException)
        {
            print("Async not loaded!");
        }
    }

    private IEnumerator Loading(string LevelName)
    {
        LoadingDailog.gameObject.SetActive(true);

        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;

    }

    public void SkipButton()
    {
        // Only the first press loads, and the stopped story starts no second load.
        if (asyncLevelLoad == null)
        {
            StopCoroutine("StartStory");
            StartCoroutine(Loading("LevelSelection"));
        }
        SoundManager.AudioManagement.PlayClickSound();
        
        
    }

    
}
