/*
 * Plays one assigned clip through the AudioSource on the same object, only while the sound setting
 * is on.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    [SerializeField]
    private AudioClip clip;

    AudioSource source;

    private void Awake()
    {
        source = GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start()
    {
        source.clip = clip;
    }

    public void Play()
    {
        if (TemplateHelpers.isSoundOn() == false)
            return;

        // Stopping first makes rapid repeated calls restart the clip from its beginning.
        source.Stop();
        source.Play();
    }
}
