using UnityEngine;

public class End : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //防止游戏继续
    public void end()
    {
        // A time scale of 0 freezes physics and any timed Invoke.
        Time.timeScale = 0;
    }
}
