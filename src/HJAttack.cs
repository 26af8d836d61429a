/*
 * A pooled projectile spawned 2.5 units above the player. It plays one of three animation variants
 * picked at random, is pushed upward by a single force of 600, and spins at 400 degrees per
 * second. It is released at y >= 10. The first live Enemy it touches raises fever by 10 and
 * receives DieProcess with 1, and the projectile is used up.
 */
using UnityEngine;

public class HJAttack : MonoBehaviour
{
    public Animator m_Animator;
	public Rigidbody2D m_rigidbody;
	float m_fSpeed = 10f;
    public void Init(Vector2 PlayerPos, float fSpeed)
    {
        transform.position = new Vector3(PlayerPos.x, PlayerPos.y + 2.5f);
        m_fSpeed = fSpeed;

        // The int overload of Random.Range excludes the upper bound, so only 0, 1 and 2 occur and
        // each one has a case.
        int random = Random.Range(0, 3);
        switch(random)
		{
            case 0:
                m_Animator.Play("type1");
                break;
            case 1:
                m_Animator.Play("type2");
                break;
            case 2:
                m_Animator.Play("type3");
                break;
        }

        m_rigidbody.AddForce(Vector2.up * 600);
    }
	private void FixedUpdate()
	{
        if (transform.position.y >= 10)
            MonoSingleton<ObjectPool>.Instance.Release<HJAttack>(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 400) * Time.deltaTime);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy") == false)
            return;
        if (col.gameObject.GetComponent<Enemy>().m_Alive == true)
        {
            MonoSingleton<GameManager>.Instance.FeverUP(10);
            col.gameObject.GetComponent<Enemy>().DieProcess(ref col , 1);
            MonoSingleton<ObjectPool>.Instance.Release<HJAttack>(gameObject);
        }
    }
}
