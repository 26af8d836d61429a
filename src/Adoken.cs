/*
 * Positions a pooled projectile 1.5 units above the given point, pushes it sideways with a single
 * force of 1000 and mirrors its sprite to match, then returns it to the ObjectPool once it passes
 * x = 17 or x = -17. Each live Enemy trigger it touches receives DieProcess with 1, and the
 * projectile keeps flying through.
 */
using UnityEngine;

public class Adoken : MonoBehaviour
{
    public Rigidbody2D m_Rigidbody;
    private Direction m_Dir;

    public void Init(Vector2 PlayerPos, Direction Dir)
    {
        transform.position = new Vector3(PlayerPos.x , PlayerPos.y + 1.5f);

        // CENTER or any other value adds no force and leaves the scale unchanged.
        if (Dir == Direction.LEFT)
        {
            m_Rigidbody.AddForce(Vector2.left * 1000);
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else if (Dir == Direction.RIGHT)
        {
            m_Rigidbody.AddForce(Vector2.right * 1000);
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        m_Dir = Dir;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

	private void FixedUpdate()
	{
        if(transform.position.x >= 17 || transform.position.x <= -17)
            MonoSingleton<ObjectPool>.Instance.Release<Adoken>(gameObject);
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("Enemy") == false)
            return;
        if(col.gameObject.GetComponent<Enemy>().m_Alive == true)
        col.gameObject.GetComponent<Enemy>().DieProcess(ref col, 1);
	}

}
