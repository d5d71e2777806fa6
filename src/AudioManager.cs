/*
 * Plays every sound through one shared AudioSource. Each play method picks a clip from clipList by
 * a fixed index (0 click, 1 game over, 2 looping spinner) and sets volume and loop, while
 * pitchController retunes the playing clip from spin speed. Mute is restored from the Mute
 * preference at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
    public static AudioManager Instance;
    public AudioSource audioSource=new AudioSource();
    public List<AudioClip> clipList = new List<AudioClip>();
	
	void Awake () {
        Instance = this;
	}

    void Start()
    {
        if (!PlayerPrefs.HasKey("Mute"))
        {
            PlayerPrefs.SetInt("Mute", 0);
        }
        // A missing key is first stored as 0, so a fresh install starts unmuted.
        audioMute(PlayerPrefs.GetInt("Mute"));
    }

    public void BtnClickSoundPlay()
    {
        this.audioSource.volume = 0.1f;
        this.audioSource.pitch = 1f;
        this.audioSource.clip = clipList[0];
        this.audioSource.Play();
        this.audioSource.loop = false;
    }
    public void OverSoundPlay()
    {
        this.audioSource.volume = 0.1f;
        this.audioSource.pitch = 1f;
        this.audioSource.clip = clipList[1];
        this.audioSource.Play();
        this.audioSource.loop = false;
    }
    public void SpinnerSoundPlay()
    {
        this.audioSource.volume = 1f;
        this.audioSource.clip = clipList[2];
        this.audioSource.Play();
        this.audioSource.loop = true;
    }
    //修改音调
    public void pitchController(float speed)
    {
        // Direction is dropped and speed maps linearly to pitch: a speed of -150 gives pitch 0.5,
        // and 300 gives normal pitch 1.
        speed =Mathf.Abs(speed);
        this.audioSource.pitch = speed / 300;
    }
    public void audioStop()
    {
        this.audioSource.loop = false;
        this.audioSource.pitch = 1f;
        this.audioSource.Stop();
    }
    public void audioMute(int isMute)
    {
        if (isMute==1)
        {
            this.audioSource.mute = true;
        }
        else
        {
            this.audioSource.mute = false;
        }
    }
}
