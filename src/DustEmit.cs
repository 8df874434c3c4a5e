using UnityEngine;

public class DustEmit : MonoBehaviour
{
    public int interval;
    int i;
    public Transform DustPrefab;
    public Transform dustPos;
     
    // Use this for initialization
    void Start ()
    {
        // Starting above interval makes the first call emit.
        i = interval+1;	
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void EmitDust()
    {
        // Emits once every interval+1 calls; with interval 3, calls 1, 5 and 9 emit.
        if(i>interval)
        {
            Instantiate(DustPrefab.gameObject, dustPos.position, dustPos.rotation);
            i = 0;
        }
        i++;
    }
}
