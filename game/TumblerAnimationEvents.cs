/*
 * Plays sounds for an animated character and delays the start of its animation. Start plays one
 * random tune, parented to the main camera with Doppler turned off. Update adds frame time to
 * AnimStartTimer until it reaches AnimStartDelay, then plays the animation once. DudeWalk and
 * DudeMine are public and each plays a random clip at the object's position with a pitch between
 * 0.9 and 1.1. Each sound is requested by filling the shared SoundManager.data fields and then
 * calling SoundManager.PlayOneShot.
 */
using UnityEngine;

[AddComponentMenu("Animation Events/Tumbler Animation Events")]
public class TumblerAnimationEvents : MonoBehaviour
{
    public AudioClip[] walk;
    public AudioClip[] mine;
    public AudioClip[] build;

    public AudioClip[] tunes;

    public float AnimStartDelay;
    internal float AnimStartTimer;

    private bool animHasStarted;
    private bool songStarted;
    void Start()
    {
        // This only checks for null; StartSong also checks for an empty array, so an empty array
        // plays nothing.
        if (tunes != null && !songStarted)
        {
            songStarted = true;
            StartSong();
        }
    }
    void Update()
    {
        if (!animHasStarted)
        {
            // With AnimStartDelay at 0 the animation plays on the first Update.
            if (AnimStartTimer >= AnimStartDelay)
            {
                animHasStarted = true;
                animation.Play();
            }
            else
            {
                AnimStartTimer += Time.deltaTime;
            }
        }
    }
    public void DudeWalk()
    {
        if (walk != null
            && walk.Length > 0
            && SoundManager.instance != null)
        {
            // The integer overload of Random.Range excludes its upper bound, so every index is
            // valid.
            var clip = walk[Random.Range(0, walk.Length)];
            float pitch = Random.Range(0.9f, 1.1f);

            // All fields are set right before PlayOneShot because the data object is shared by
            // every caller.
            SoundManager.data.clip = clip;
            SoundManager.data.pos = gameObject.transform.position;
            SoundManager.data.volume = 1f;
            SoundManager.data.pitch = pitch;
            SoundManager.data.minDistance = 12;
            SoundManager.data.maxDistance = 85f;

            SoundManager.PlayOneShot();
        }
    }
    public void DudeMine()
    {
        if (mine != null
            && mine.Length > 0
            && SoundManager.instance != null)
        {
            var clip = mine[Random.Range(0, mine.Length)];
            float pitch = Random.Range(0.9f, 1.1f);

            SoundManager.data.clip = clip;
            SoundManager.data.pos = gameObject.transform.position;
            SoundManager.data.volume = 1f;
            SoundManager.data.pitch = pitch;
            SoundManager.data.minDistance = 12;
            // Mining sounds are audible ten times farther than footsteps (850 against 85).
            SoundManager.data.maxDistance = 850f;

            SoundManager.PlayOneShot();

        }
    }

    void StartSong()
    {
        if (tunes != null
            && tunes.Length > 0
            && SoundManager.instance != null)
        {
            var clip = tunes[UnityEngine.Random.Range(0, tunes.Length)];
            float pitch = 1f;

            SoundManager.data.clip = clip;
            SoundManager.data.pos = gameObject.transform.position;
            SoundManager.data.volume = 0.25f;
            SoundManager.data.pitch = pitch;
            SoundManager.data.minDistance = 12;
            SoundManager.data.maxDistance = 850f;
            SoundManager.data.bypassFx = true;

            var go = SoundManager.PlayOneShot();
            if (go != null)
            {
                // Parenting to the camera with zero local offset keeps the tune at the listener,
                // and a Doppler level of 0 stops camera motion from bending its pitch.
                go.transform.parent = Camera.main.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;

                var audio = go.GetComponent<AudioSource>();
                if (audio != null)
                {
                    audio.dopplerLevel = 0;
                }
            }
        }
    }
}
