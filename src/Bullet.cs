/*
 * A pooled projectile placed 4 units above the player. It moves straight up at the given speed on
 * each physics step and is released at y >= 10.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    float m_fSpeed = 10f;
    public void Init(Vector2 PlayerPos, float fSpeed)
    {
        transform.position = new Vector3(PlayerPos.x , PlayerPos.y + 4);
        m_fSpeed = fSpeed;
    }
	private void FixedUpdate()
	{
        transform.Translate(new Vector3(0, m_fSpeed) * Time.deltaTime);
        if(transform.position.y >= 10)
            MonoSingleton<ObjectPool>.Instance.Release<Bullet>(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy") == false)
            return;
        // Only a live Enemy counts: it raises fever by 10, receives DieProcess with 1, and uses up
        // the bullet.
        if(col.gameObject.GetComponent<Enemy>().m_Alive == true)
        {
            MonoSingleton<GameManager>.Instance.FeverUP(10);
            col.gameObject.GetComponent<Enemy>().DieProcess(ref col , 1);
            MonoSingleton<ObjectPool>.Instance.Release<Bullet>(gameObject);
        }
    }
}
