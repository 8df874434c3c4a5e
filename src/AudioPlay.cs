using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioPlay : MonoBehaviour
{
    AudioSource AS;
    public AudioClip[] ACs;

   // Use this for initialization
    void Start ()
    {
        AS = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    //Random play music from [1] to [index of the end]
    public void PlayRandom()
    {      
        // Random.Range with ints excludes the max, so this picks index 1 to Length-1 and never
        // clip 0; it needs at least two clips.
        AS.PlayOneShot(ACs[Random.Range(1, ACs.Length)]);
    }
   /// <summary>
   /// The default plays clip 0, the one PlayRandom always skips.
   /// </summary>
   public void PlayAudiobyIndex(int i = 0)
    {
        AS.PlayOneShot(ACs[i]);
    }
}
