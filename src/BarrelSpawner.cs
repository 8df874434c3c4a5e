using UnityEngine;

public class BarrelSpawner : MonoBehaviour
{
    public GameObject[] BarrelSets;

    // Use this for initialization
    void Start ()
    {
        // Disabling every set first leaves exactly one random set active; an empty array throws.
        ResetBarrelSets();
        BarrelSets[Random.Range(0, BarrelSets.Length)].SetActive(true);
    }

    // Update is called once per frame
    void Update ()
    {
        
	}

    void ResetBarrelSets()
    {
        foreach (GameObject item in BarrelSets)
        {
            item.SetActive(false);
        }
    }
}
