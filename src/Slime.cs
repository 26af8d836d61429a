/*
 * Enemy that falls in from above, then slides toward the player for a short time. InitEnemy sets a
 * START status and picks a side from the player's x; the first collision switches to CHASING with
 * a two-second lifetime and starts DropWait, which after 0.8 s pushes it sideways. Update counts
 * the lifetime down, and expiry, AttackSuccess or DieProcess each end in DeadProcess and a release
 * to the pool.
 */
using System.Collections;

using UnityEngine;

public class Slime : Enemy
{
	public Direction m_Dir;
	public ChaseStatus m_Status;
	public float m_LifeTime;

	void Start()
	{
	}

    void Awake()
    {
		_rigidbody2D = GetComponent<Rigidbody2D>();
		m_animator = GetComponent<Animator>();
	}

    public override void InitEnemy(Direction Dir)
    {
        InitEnemy(TypeSize.BIG, Dir, false, new Vector2(0, 0));
    }

    void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
	{
		if (bPosOverride)
		{
			transform.position = PosOverride;
		}
		else
		{
			transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 5, 1);
		}

		transform.localScale = new Vector3(1, 1, 1);
		Vector3 pPos = MonoSingleton<GameManager>.Instance.m_Player.transform.position;

		// If the player's x equals the slime's, neither branch runs and m_Dir keeps its earlier
		// value.
		if (pPos.x < transform.position.x)
		{
			m_Dir = Direction.LEFT;
			transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
		}
		else if (pPos.x > transform.position.x)
		{
			m_Dir = Direction.RIGHT;
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
		}
		else
		{
		}

		m_oldPosX = transform.position.x;
		m_EnemyScore = 50;

		m_Alive = true;
		m_DeadEffect.Destroyed = 0.0f;
		m_renderer.color = new Vector4(1, 1, 1, 1);

		m_Status = ChaseStatus.START;
		m_animator.Play("idle");
	}

	void FixedUpdate()
	{

	}
	void Update()
	{
		if (m_Status == ChaseStatus.CHASING)
		{
			// With a two-second lifetime set on the first collision, the slime dies about 1.2 s
			// after its push starts.
			m_LifeTime -= Time.deltaTime;
			if (m_LifeTime <= 0.0f)
			{
				m_Status = ChaseStatus.CHASEEND;
				m_Alive = false;
				StartCoroutine(DeadProcess());
			}
		}
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
		// Only the first collision counts; later ones see CHASING and do nothing.
		if (m_Status == ChaseStatus.START)
        {
			m_animator.Play("drop");
			m_LifeTime = 2.0f;
			m_Status = ChaseStatus.CHASING;

			StartCoroutine(DropWait());
		}
	}

    IEnumerator DropWait()
    {
        yield return new WaitForSeconds(0.8f);

        if (m_Dir == Direction.LEFT)
        {
            _rigidbody2D.AddForce(Vector2.left * 300);
            m_animator.Play("walk");
        }
        else
        {
            _rigidbody2D.AddForce(Vector2.right * 300);
            m_animator.Play("walk");
        }
    }

	public void AttackSuccess()
    {
		if (m_Status == ChaseStatus.CHASING || m_Status == ChaseStatus.START)
		{
			m_Status = ChaseStatus.CHASEEND;
			m_Alive = false;
			StartCoroutine(DeadProcess());
		}
	}

	/// <summary>
	/// No score, sound or drop happens on this path.
	/// </summary>
	public override void DieProcess(ref Collider2D col, int hit)
	{
		m_Status = ChaseStatus.CHASEEND;
		m_Alive = false;

		StartCoroutine(DeadProcess());
	}

	void Destroy()
	{
		MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
		m_DeadEffect.enabled = false;
		MonoSingleton<ObjectPool>.Instance.Release<Slime>(gameObject);
	}

	IEnumerator DeadProcess()
	{
		m_DeadEffect.enabled = true;
		float fValue = 0;
		while (fValue < 1.0f)
		{
			fValue += 1.0f * Time.deltaTime;
			if (fValue > 1.0f) { fValue = 1.0f; }
			m_DeadEffect.Destroyed = fValue;
			yield return null;
		}

		Destroy();

		yield return null;
	}
}
