/*
 * A pooled enemy that zigzags down from a top corner and then chases the player. NextMovePoint
 * picks each target and switches m_Status to CHASING once the werewolf is below y 0. Each
 * collision in the START state stops it and pushes it toward a new target. While chasing,
 * FixedUpdate plays the attack within 8 units of the player, and any collision in CHASING or
 * CHASEEND ends it through DeadProcess without score.
 */
using UnityEngine;
using System.Collections;

public class Werewolf : Enemy
{
	public TypeSize m_NowType;
	public float velX = 10.0f;
	public Vector2 Vel_in = new Vector2(10.0f, 5.0f);
	public float startY = 5.0f;
	public ChaseStatus m_Status;
	public Vector3 m_NextTargetPos;

	public TypeSize GetTypeSize()
	{
		return m_NowType;
	}

	void Start()
	{

	}

	void Awake()
	{
		m_Alive = false;
		_rigidbody2D = GetComponent<Rigidbody2D>();
	}

	override
	public void InitEnemy(Direction Dir)
	{
		InitEnemy(TypeSize.MID, Dir, false, new Vector2(0.0f, 0.0f));
	}

	Vector3 NextMovePoint()
	{
		// Below y 0, it aims at the player.
		if (transform.position.y < 0.0f)
		{
			m_animator.Play("transform");
			m_Status = ChaseStatus.CHASING;
			return GameManager.Instance.m_Player.transform.position;
		}
		else if (transform.position.x > 14.0f)
		{
			// Near the right edge it aims at the far left 4 units lower, and near the left edge it
			// does the reverse. Elsewhere it aims at the player. From (15, 8), for example, the
			// target is (-16, 4).
			return new Vector3(-16.0f, transform.position.y - 4.0f);
		}
		else if (transform.position.x < -14.0f)
		{
			return new Vector3(16.0f, transform.position.y - 4.0f);
		}
		else
			return GameManager.Instance.m_Player.transform.position;
	}

	void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
	{
		// It spawns at x -15 or 15 at height 8; bPosOverride and PosOverride are not read.
		int rangeType = Random.Range(0, 2);
		switch (rangeType)
		{
		case 0:
			transform.position = new Vector3(-15.0f, 8.0f, 1.0f);
			break;
		case 1:
			transform.position = new Vector3 (15.0f, 8.0f, 1.0f);
			break;
		}
		m_NowType = type;
		if (type == TypeSize.MID)
		{
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		if (type == TypeSize.SMALL)
		{
			transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		}

		// This must come after the position is set. The spawn height of 8 keeps this first call
		// from switching to CHASING, and m_Status is set to START afterwards.
		m_NextTargetPos = NextMovePoint();

		_rigidbody2D.AddForce((m_NextTargetPos - transform.position).normalized * 600.0f);

		m_oldPosX = transform.position.x;
		m_EnemyScore = 100;
		m_Alive = true;
		velX = 5.0f;
		m_DeadEffect.Destroyed = 0.0f;
		m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		m_DieScrName = "Werewolf";
		m_Status = ChaseStatus.START;
		m_animator.Play("idle");
	}

	void FixedUpdate()
	{
		if (m_Alive)
		{
			if (m_Status == ChaseStatus.CHASING)
			{
				// Within 8 units of the player it plays the attack once, because CHASEEND stops
				// this check.
				if (Vector3.Distance(transform.position, GameManager.Instance.m_Player.transform.position) <= 8.0f)
				{
					m_animator.Play("attack");
					m_Status = ChaseStatus.CHASEEND;
				}
			}
		}
    }

	void Update()
	{
		if (m_Alive)
		{
			if (m_oldPosX - transform.position.x > 0.0f)
			{
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), 1.0f);
			}
			else if (m_oldPosX - transform.position.x < 0.0f)
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), 1.0f);
			}
				
			m_oldPosX = transform.position.x;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (m_Alive)
		{
			if (m_Status == ChaseStatus.CHASING || m_Status == ChaseStatus.CHASEEND)
			{
				m_Alive = false;
				// Values 0 to 10 out of 0 to 99 give an 11% chance of a Cross.
				if (Random.Range(0, 100) <= 10)
				{
					GameObject obj = ObjectPool.Instance.GetGameObject<Cross>();
					obj.GetComponent<Cross>().Init(this.transform.position);
				}
				StartCoroutine(DeadProcess());
			}
			else
			{
				m_NextTargetPos = NextMovePoint();
				// Velocity is zeroed first so the new impulse alone sets the heading toward the
				// new target.
				_rigidbody2D.velocity = Vector2.zero;
				_rigidbody2D.AddForce((m_NextTargetPos - transform.position).normalized * 600.0f);
			}
		}
	}

	override
	public void DieProcess(ref Collider2D col, int hit)
	{
		GameManager.Instance.ScorePlus(m_EnemyScore, this.transform.position);
		AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("_hit_sword"));

		m_Alive = false;

		StartCoroutine(DeadProcess());
	}

	void Destroy()
	{
		GameManager.Instance.m_MonsterList.Remove(this.gameObject);

		m_DeadEffect.enabled = false;
		ObjectPool.Instance.Release<Werewolf>(this.gameObject);
	}

	IEnumerator DeadProcess()
	{
		m_DeadEffect.enabled = true;

		float fValue = 0.0f;
		while (fValue < 1.0f)
		{
			fValue += 2.0f * Time.deltaTime;

			if (fValue > 1.0f)
				fValue = 1.0f;

			m_DeadEffect.Destroyed = fValue;

			yield return null;
		}

		Destroy();
		yield return null;
	}
}
