using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    private AudioSource audioSource;
    public AudioClip[] clips;
    private void Awake()
    {
        // When a second instance wakes, the newer one becomes the shared instance that balls use
        // to play sounds.
        if(instance != null)
        {
            Destroy(instance);
        }
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //播放audio
    public void PlayAudio(AudioClip audioClip)
    {
        // PlayOneShot lets landing and merge sounds overlap instead of cutting each other off.
        audioSource.PlayOneShot(audioClip);
    }
}
