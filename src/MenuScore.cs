using UnityEngine;
using UnityEngine.UI;
public class MenuScore : MonoBehaviour
{
    Text score;
    // Start is called before the first frame update
    void Start()
    {
        score = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        //更新最大分数
        score.text = PlayerPrefs.GetInt("menuScore",0).ToString();
    }
}
