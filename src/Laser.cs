/*
 * A pooled beam placed 4 units above the player. It climbs at the given speed on each physics step
 * with its trail on, and is released at y >= 13 with the trail switched off. It passes through
 * enemies, giving each live one DieProcess with 1 without being used up.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    public TrailRenderer m_Trail;
    float m_fSpeed = 15f;
    public void Init(Vector2 PlayerPos, float fSpeed)
    {
        transform.position = new Vector3(PlayerPos.x , PlayerPos.y + 4);
        m_Trail.enabled = true;
        m_fSpeed = fSpeed;
    }
	private void FixedUpdate()
	{
        transform.Translate(new Vector3(0, m_fSpeed) * Time.deltaTime);
        if (transform.position.y >= 13)
        {
            MonoSingleton<ObjectPool>.Instance.Release<Laser>(gameObject);
            m_Trail.enabled = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy") == false)
            return;
        if (col.gameObject.GetComponent<Enemy>().m_Alive == true)
        {
            col.gameObject.GetComponent<Enemy>().DieProcess(ref col ,1);
        }
    }

}
