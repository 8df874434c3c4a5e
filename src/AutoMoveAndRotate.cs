using UnityEngine;

public class AutoMoveAndRotate : MonoBehaviour
{
    public Vector3andSpace moveUnitsPerSecond;
    public Vector3andSpace rotateDegreesPerSecond;
    public bool ignoreTimescale;
    private float m_LastRealTime;
    AudioSource AS;
    public AudioClip TrainSound;
    
    // Use this for initialization
    void Start()
    {
        AS = GetComponent<AudioSource>();
        m_LastRealTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// OnEnable runs before Start, so the AudioSource is fetched here too; the train sound loops
    /// only while enabled.
    /// </summary>
    private void OnEnable()
    {
        AS = GetComponent<AudioSource>();
        AS.clip = TrainSound;
        AS.loop = true;
        AS.Play();
    }

    private void OnDisable()
    {
        AS.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // if we are running in a different timescale to real time, calculate the realtime difference
        float delta = Time.deltaTime;
        // Real elapsed time ignores Time.timeScale, so motion continues when the game is slowed or
        // paused.
        if (ignoreTimescale)
        {
            delta = (Time.realtimeSinceStartup - m_LastRealTime);
            // m_LastRealTime starts in Start and is advanced every frame to keep each delta to one
            // frame.
            m_LastRealTime = Time.realtimeSinceStartup;
        }
        
        // translate and rotate by the required amounts
        transform.Translate(moveUnitsPerSecond.value*delta, moveUnitsPerSecond.space);
        transform.Rotate(rotateDegreesPerSecond.value*delta, rotateDegreesPerSecond.space);
    }
    [System.Serializable]
    public class Vector3andSpace
    {
        public Vector3 value;
        public Space space = Space.Self;
    }
}
