using UnityEngine;

public class DeadLine : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector. This script itself never reads it.
    /// </summary>
    public GameObject end;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
