/*
 * Works like BasketBall but launches only 0.5 units above the player, with an upward force of 600
 * against the sideways 1000. It spins 200 degrees per second toward its travel direction, returns
 * to the ObjectPool past y = 13 or y = -13, and is used up by the first live Enemy it touches.
 */
using UnityEngine;

public class FootBall : MonoBehaviour
{
    public Rigidbody2D m_Rigidbody;
    private Direction m_Dir;

    public void Init(Vector2 PlayerPos, Direction Dir)
    {
        transform.position = new Vector3(PlayerPos.x, PlayerPos.y + 0.5f);

        if (Dir == Direction.LEFT)
        {
            m_Rigidbody.AddForce(Vector2.left * 1000);
        }
        else if (Dir == Direction.RIGHT)
        {
            m_Rigidbody.AddForce(Vector2.right * 1000);
        }
        m_Dir = Dir;
        // The upward force is added after the sideways branch, so a CENTER launch still gets the
        // vertical push.
        m_Rigidbody.AddForce(Vector2.up * 600);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Dir == Direction.LEFT)
        {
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
            MonoSingleton<ObjectPool>.Instance.Release<FootBall>(gameObject);
    }
	private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("Enemy") == false)
            return;
        if (col.gameObject.GetComponent<Enemy>().m_Alive == true)
        {
            col.gameObject.GetComponent<Enemy>().DieProcess(ref col , 1);
            MonoSingleton<ObjectPool>.Instance.Release<FootBall>(gameObject);
        }
    }
}
