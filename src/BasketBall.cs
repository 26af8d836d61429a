/*
 * Launches a pooled ball 2 units above the player with a sideways force of 1000 (none for CENTER)
 * and an upward force of 1000. It spins each frame in its direction of travel and goes back to the
 * ObjectPool when it passes y = 13 or y = -13. Unlike Adoken, it is used up by the first live
 * Enemy it hits.
 */
using UnityEngine;

public class BasketBall : MonoBehaviour
{
    public Rigidbody2D m_Rigidbody;
    private Direction m_Dir;

    public void Init(Vector2 PlayerPos, Direction Dir)
    {
        transform.position = new Vector3(PlayerPos.x , PlayerPos.y + 2f);

        if (Dir == Direction.LEFT)
        {
            m_Rigidbody.AddForce(Vector2.left * 1000);
        }
        else if (Dir == Direction.RIGHT)
        {
            m_Rigidbody.AddForce(Vector2.right * 1000);
        }
        m_Dir = Dir;
        m_Rigidbody.AddForce(Vector2.up * 1000);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Dir == Direction.LEFT)
        {
            // Positive z turns counter-clockwise, so a ball thrown left rolls left at 200 degrees
            // per second, scaled by frame time.
            transform.Rotate(new Vector3(0, 0, 200) * Time.deltaTime);
        }
        else if (m_Dir == Direction.RIGHT)
        {
            transform.Rotate(new Vector3(0, 0, -200) * Time.deltaTime);
        }
    }
	private void FixedUpdate()
	{
        if(transform.position.y >= 13 || transform.position.y <= -13)
            MonoSingleton<ObjectPool>.Instance.Release<BasketBall>(gameObject);
    }

	private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("Enemy") == false)
            return;
        if (col.gameObject.GetComponent<Enemy>().m_Alive == true)
        {
            col.gameObject.GetComponent<Enemy>().DieProcess(ref col, 1);
            MonoSingleton<ObjectPool>.Instance.Release<BasketBall>(gameObject);
        }
    }
}
