using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class FadeVolumeController : MonoBehaviour
{
    public float fadeTime = 1;

    private AudioSource source;
    private float target, speed;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        // Runs only while a fade is going on.
        enabled = false;
    }

    public void PlaySound(float volume)
    {
        // A silent source starts from volume 0 and fades in.
        if (!source.isPlaying)
        {
            source.volume = 0;
            source.Play();
        }
        target = volume;
        speed = fadeTime > 0 ? Mathf.Abs(volume - source.volume) / fadeTime : float.MaxValue;
        enabled = true;
    }

    void Update()
    {
        source.volume = Mathf.MoveTowards(source.volume, target, speed * Time.deltaTime);
        if (source.volume == target)
            enabled = false;
    }
}
