/*
 * A falling coin that moves down at speed units per second. Touching a JumpSpring-tagged collider
 * scores a coin and shows the coin effect there, while touching Water just removes it.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour
{
    public float speed = 3;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("JumpSpring"))
        {
            GameUIScore.Instance.AddCoin();
            //从物体上生成金币快速跳出的效果
            GameUIScore.Instance.ShowCoinEffect(other.transform, true);
            Destroy(this.gameObject);
        }
        if (other.CompareTag("Water"))
        {
            Destroy(gameObject);
        }
    }
}
