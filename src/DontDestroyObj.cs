/*
 * Keeps its GameObject alive across scene loads from Start onward, until Destroiy removes it.
 */
using UnityEngine;

public class DontDestroyObj : MonoBehaviour
{
    public DontDestroyObj()
    {
    }
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    public void Destroiy()
    {
        Destroy(this.gameObject);
    }
}
