/*
 * Plays a random clip of a requested category through a fixed pool of AudioSource components.
 * Awake publishes the instance in a static field. Start groups the serialized sound list into a
 * dictionary of clips per category and adds AudioSourcesNumber sources to the container object.
 * PlaySound relies on Start having run, picks the first idle source, and takes its volume from
 * GameController.obj.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so the last instance to wake overwrites it.
    /// </summary>
    public static AudioController obj;

    [Header("Available sounds")]
    public Sound[] AvailableSounds;

    [System.Serializable]
    public struct Sound
    {
        public SoundCategory Category;
        public AudioClip Clip;
    }

    [Header("Settings")]
    public int AudioSourcesNumber = 16;

    public Transform AudioSourceContainer;

    public AudioSource[] AudioSources;

    public Dictionary<SoundCategory, List<AudioClip>> Sounds;

    void Awake()
    {
        obj = this;
    }

    // Use this for initialization
    void Start()
    {
        Sounds = new Dictionary<SoundCategory, List<AudioClip>>();
        foreach (Sound s in AvailableSounds)
        {
            // Entries sharing a category append to one list, so two clips in one category give a
            // two-item list.
            if (Sounds.ContainsKey(s.Category))
            {
                Sounds[s.Category].Add(s.Clip);
            }
            else
            {
                Sounds[s.Category] = new List<AudioClip>();
                Sounds[s.Category].Add(s.Clip);
            }
        }

        AudioSources = new AudioSource[AudioSourcesNumber];
        for (int i = 0; i < AudioSourcesNumber; i++)
        {
            AudioSource audioSource = AudioSourceContainer.gameObject.AddComponent<AudioSource>();
            AudioSources[i] = audioSource;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlaySound(SoundCategory soundCategory)
    {

        if (Sounds.ContainsKey(soundCategory))
        {

            if (Sounds[soundCategory].Count > 0)
            {
                AudioSource source = null;
                for (int i = 0; i < AudioSourcesNumber; i++)
                {
                    if (!AudioSources[i].isPlaying)
                    {
                        source = AudioSources[i];
                        break;
                    }
                }

                // When every pooled source is busy, the request is dropped rather than
                // interrupting a playing sound.
                if (source == null)
                {
                    return;
                }

                // Random.Range with int arguments excludes the upper bound, so with 3 clips the
                // index is 0, 1 or 2.
                source.clip = Sounds[soundCategory][Random.Range(0, Sounds[soundCategory].Count)];
                source.volume = GameController.obj.Volume;
                source.Play();
            }
        }
    }
}
