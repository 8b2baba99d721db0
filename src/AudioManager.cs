using UnityEngine;

/// <summary>
/// Plays the game's sounds. The other scripts reach it through Instance and pass one of its clips.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioClip Jambe;
    public AudioClip Marche;
    public AudioClip Construct;
    public AudioClip Poule;
    public AudioClip Combat;
    public AudioClip Bras;
    public AudioClip Prendre;
    public AudioClip Aie;
    public AudioClip Main;
    public AudioClip Click;

    AudioSource mySource;

    private void Awake()
    {
        Instance = this;
        mySource = gameObject.GetComponent<AudioSource>();
    }

    // Joue le son une fois, au volume demandé
    public void PlaySound(AudioClip clip, float volume = 1f)
    {
        mySource.PlayOneShot(clip, volume);
    }
}
