/*
 * Drives the drop: the held ball follows the mouse horizontally with gravity off, and releasing
 * the button lets it fall and spawns the next one a second later. The static instance and numBall
 * let Ball tell the held ball apart.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player instance;
    //球预制体
    public GameObject numBall;
    public GameObject numBallPrefab;
    public GameObject rightPox;
    public GameObject leftPox;
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(instance);
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        CreatBall();
    }

    // Update is called once per frame
    void Update()
    {
        move();
    }
    //移动控制
    void move()
    {
        if (!numBall) return;
        if(Input.GetMouseButton(0))
        {
            //勾选范围内移动
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // x is clamped between the left wall plus the collider radius and the right wall minus
            // it; y and z stay at the spawner's.
            numBall.transform.position = new Vector3(Mathf.Clamp(mousePosition.x, leftPox.transform.position.x + numBall.GetComponent<CircleCollider2D>().radius, rightPox.transform.position.x - numBall.GetComponent<CircleCollider2D>().radius), transform.position.y, transform.position.z);
        }
        if(Input.GetMouseButtonUp(0))
        {
            //松手后生效果
            numBall.GetComponent<Rigidbody2D>().gravityScale = 1;
            // Invoke finds the method by its name string, so renaming CreatBall stops spawning;
            // clearing numBall stops the dropped ball following and lets it merge.
            Invoke("CreatBall", 1f);
            numBall = null;
        }
    }
    //生成球
    public void CreatBall()
    {
        //实例生成预制体
        numBall = Instantiate(numBallPrefab, transform.position, Quaternion.identity);
        //防止重力作用，松手后再生效
        numBall.GetComponent<Rigidbody2D>().gravityScale = 0;
    }
}
