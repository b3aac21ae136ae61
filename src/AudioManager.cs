/*
 * Loads four clips from Resources on Awake, starts the theme on the AudioSource of the object
 * named Music, and plays effects by swapping the clip on the one AudioSource of the object named
 * SFX.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    AudioClip ThemeMusic;
    AudioClip Coin;
    AudioClip Part;
    AudioClip wrong;

    private void Awake()
    {
        // Loading in Awake means the clips are already set when Start, or any later call from
        // other scripts, plays them.
        ThemeMusic = Resources.Load<AudioClip>("Audio/GameMusic");
        Coin = Resources.Load<AudioClip>("Audio/Mony");
        Part = Resources.Load<AudioClip>("Audio/partdone");
        wrong = Resources.Load<AudioClip>("Audio/wrong");
    }
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Music").GetComponent<AudioSource>().clip = ThemeMusic;
        GameObject.Find("Music").GetComponent<AudioSource>().Play();
    }

    public void PlayCoin()
    {
        // Setting a new clip and calling Play on the shared SFX source cuts off any effect still
        // sounding, so only one effect plays at a time.
        GameObject.Find("SFX").GetComponent<AudioSource>().clip = Coin;
        GameObject.Find("SFX").GetComponent<AudioSource>().Play();
    }

    public void PlayPart()
    {
        GameObject.Find("SFX").GetComponent<AudioSource>().clip = Part;
        GameObject.Find("SFX").GetComponent<AudioSource>().Play();
    }

    public void PlayWrong()
    {
        GameObject.Find("SFX").GetComponent<AudioSource>().clip = wrong;
        GameObject.Find("SFX").GetComponent<AudioSource>().Play();
    }
}
