/*
 * Starts the source muted and lets the Animator states IncreasingVolume and DownVolume drive the
 * volume. PlaySound restarts the clip at zero volume before the fade up.
 */
using UnityEngine;

public class StonehengeBackgroundManager : MonoBehaviour {

    
    private Animator anim;
    private AudioSource source;


    void Awake()
    {
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        source.volume = 0;
    }

    public void PlaySound()
    {
        source.Stop();
        source.Play();
        source.volume = 0;
        anim.Play("IncreasingVolume");
    }

    public void MuteSound()
    {
        anim.Play("DownVolume");
    }
}
