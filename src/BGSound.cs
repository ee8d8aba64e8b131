/*
 * Each frame, moves the AudioSource volume toward 1 or 0 at 0.6 per second, depending on the
 * shared static fadeIn flag, so a full fade takes about 1.7 seconds.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    AudioSource bgSound;
    float bgVolume = 1f;
    public static bool fadeIn = true;

    void Start()
    {
        bgSound = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (fadeIn)
            FadeIn();
        else
            FadeOut();
    }

    void FadeIn()
    {
        if (bgVolume < 1f)
        {
            // bgVolume starts at 1, so fading in does nothing until a fade-out has run; the last
            // step can leave it slightly past 1 or below 0.
            bgVolume += .6f * Time.deltaTime;
            bgSound.volume = bgVolume;
        }
    }

    void FadeOut()
    {
        if (bgVolume > 0f)
        {
            bgVolume -= .6f * Time.deltaTime;
            bgSound.volume = bgVolume;
        }
    }
}
