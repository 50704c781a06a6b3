/*
 * Numbered ball that falls into the container, grows with its number, records best scores in
 * PlayerPrefs and merges with an equal ball. Collisions mark it as landed and play sounds through
 * AudioManager. A merge spawns nextBall carrying num + 1. A landed ball touching the DeadLine
 * trigger ends the game through GameManager and pauses time.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    //球体编号
    public int num;
    public TextMesh numText;
    public GameObject sumBall;
    public GameObject nextBall;
    public bool isPlayer;
    float scaleX;
    float scaleY; 
    private void Awake()
    {

        // Integer Random.Range excludes the upper bound, so a new ball gets 1 to 5.
        num = Random.Range(1,6);
        // Base scale; Update adds num / 10, so num 3 gives 1.02 by 1.0.
        scaleX = 0.72f;
        scaleY = 0.7f;
    }
   // Start is called before the first frame update
    void Start()
    {
        //保存最大分数
        if (PlayerPrefs.GetInt("score",0) < num)
        {
            PlayerPrefs.SetInt("score", num);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //设置球体大小
        transform.localScale = new Vector3(scaleX + num /10f,scaleY + num/10f,transform.localScale.z);
        numText.text = num.ToString();
        //保存最大分数到主画面
        if (PlayerPrefs.GetInt("menuScore", 0) < num)
        {
            PlayerPrefs.SetInt("menuScore", num);
        }

    }
    //碰撞检测
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //碰到地面播放音频
        if(collision.gameObject.CompareTag("Floor"))
        {
            // A ball counts for the dead line only after it has touched the floor or another ball.
            isPlayer = true;
            if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y)>1)
            {
                AudioManager.instance.PlayAudio(AudioManager.instance.clips[0]);
            }
           
        }
        //碰到其他球播放音频，并且相同编号的合成更大的下一个编号
        if (collision.gameObject.CompareTag("NumBall"))
        {
            isPlayer = true; 
            if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > 1)
            {
                AudioManager.instance.PlayAudio(AudioManager.instance.clips[0]);
            }
            // The held ball never merges, even when it touches a matching ball.
            if (collision.gameObject != Player.instance.numBall && gameObject != Player.instance.numBall)
            {
                if (num == collision.gameObject.GetComponent<Ball>().num)
                {
                    // Both balls get this callback; only the one with the larger instance ID
                    // merges, so a single new ball is spawned.
                    if (gameObject.GetInstanceID() > collision.gameObject.GetInstanceID())
                    {
                        AudioManager.instance.PlayAudio(AudioManager.instance.clips[1]);
                        sumBall = Instantiate(nextBall, transform.position, Quaternion.identity);
                        // Instantiate has already run the new ball's Awake, so this replaces its
                        // random number before its Start saves the score.
                        sumBall.GetComponent<Ball>().num = num + 1;
                        Destroy(collision.gameObject);
                        Destroy(gameObject);
                    }
                }
            }
        }
        
    }
    //碰撞死亡线直接结束游戏
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a dropped ball that has landed ends the game; the Stay handler repeats the check
        // for a ball already inside the line.
        if(isPlayer)
        {
            if(gameObject!=Player.instance.numBall)
            {
                if (collision.gameObject.CompareTag("DeadLine"))
                {
                    GameManager.instance.end();
                    Time.timeScale = 0;

                }
            }
        }
    }
    //碰撞死亡线直接结束游戏
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (isPlayer)
        {
            if (gameObject != Player.instance.numBall)
            {
                if (collision.gameObject.CompareTag("DeadLine"))
                {
                    GameManager.instance.end();
                    Time.timeScale = 0;
                }
            }
        }
    }
}
