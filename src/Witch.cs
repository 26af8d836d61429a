/*
 * A pooled flying enemy that crosses the screen in a straight line on one of three lanes and drops
 * an Apple at a fixed interval. InitEnemy picks the lane and end point and turns gravity off.
 * FixedUpdate then moves it by a fixed step and counts down the reload timer. Past m_EndPos it
 * returns to the pool without score. DieProcess is the hit path: it scores 50, may drop a Cross
 * and fades it out.
 */
using UnityEngine;
using System.Collections;

public class Witch : Enemy
{
	public Direction m_FlyDirection;
	public Vector3 m_TargetPos;
	public ChaseStatus m_Status;
	public Vector3 m_EndPos;
	public float m_fReloadTime;
	public float m_fDefaultReloadTime = 0.7f;

	void Start()
	{

	}

	override
	public void InitEnemy(Direction Dir)
	{
		InitEnemy(TypeSize.MID, Dir, false, new Vector2(0.0f, 0.0f));
	}

	void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        // For LEFT or RIGHT, this position is replaced below by the lane's start point.
        if (bPosOverride)
            transform.position = PosOverride;
        else
			transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 6.0f, 1.0f);
		m_FlyDirection = Dir;

		float fPosY = 0.0f;
		// The lane height is 7, 3 or -2, each equally likely.
		int Zone = Random.Range(0, 3);
		switch (Zone)
		{
		case 0:
			fPosY = 7.0f;
			break;
		case 1:
			fPosY = 3.0f;
			break;
		case 2:
			fPosY = -2.0f;
			break;
		}
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		// LEFT starts at x 16 and ends at -16, and RIGHT does the reverse, giving a 32-unit
		// crossing.
		if (Dir == Direction.LEFT)
		{
			transform.position = new Vector3(16.0f, fPosY, 1.0f);
			m_EndPos = new Vector3(-16.0f, fPosY, 1.0f);
		}
		else if (Dir == Direction.RIGHT)
		{
			transform.position = new Vector3(-16.0f, fPosY, 1.0f);
			m_EndPos = new Vector3(16.0f, fPosY, 1.0f);
		}
		
		m_oldPosX = transform.position.x;
		// With gravity off, only the Translate calls in FixedUpdate move it.
		_rigidbody2D.gravityScale = 0.0f;

        m_EnemyScore = 50;
        m_Alive = true;
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		m_Status = ChaseStatus.CHASING;
		m_fReloadTime = m_fDefaultReloadTime;
    }

	void FixedUpdate()
	{
		if (m_Alive)
		{
			if (m_FlyDirection == Direction.LEFT)
			{
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
			}
			else if (m_FlyDirection == Direction.RIGHT)
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
			}


			if (m_Status == ChaseStatus.CHASING)
			{
				if (m_FlyDirection == Direction.LEFT)
				{
					// At 0.2 units per physics step, the 32-unit crossing takes 160 steps.
					transform.Translate(new Vector3(-0.2f, 0.0f, 0.0f));
					if (transform.position.x <= m_EndPos.x)
					{
						m_Status = ChaseStatus.CHASEEND;
					}
				}
				if (m_FlyDirection == Direction.RIGHT)
				{
					transform.Translate(new Vector3(0.2f, 0.0f, 0.0f));
					if (transform.position.x >= m_EndPos.x)
					{
						m_Status = ChaseStatus.CHASEEND;
					}
				}


				// Inside FixedUpdate, deltaTime is the fixed step, so an Apple drops every 0.7
				// seconds of simulated time, the first one 0.7 seconds after spawning.
				m_fReloadTime -= Time.deltaTime;

				if (m_fReloadTime <= 0.0f)
				{
					GameObject obj = ObjectPool.Instance.GetGameObject<Apple>();
					obj.GetComponent<Apple>().Init(this.transform.position);

					m_fReloadTime = m_fDefaultReloadTime;
				}
			}
			else if (m_Status == ChaseStatus.CHASEEND)
			{
				// Reaching the end releases it on the following step, with no score and no fade.
				Destroy();
			}

			m_oldPosX = transform.position.x;
		}
    }

	void Update()
	{
	}

	override
	public void DieProcess(ref Collider2D col, int hit)
	{
		GameManager.Instance.ScorePlus(m_EnemyScore, this.transform.position);
		AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("_hit_sword"));

		m_Alive = false;

		if (Random.Range(0, 100) <= 10)
		{
			GameObject obj = ObjectPool.Instance.GetGameObject<Cross>();
			obj.GetComponent<Cross>().Init(this.transform.position);
		}
		StartCoroutine(DeadProcess());
	}

	void Destroy()
	{
		GameManager.Instance.m_MonsterList.Remove(this.gameObject);

		m_DeadEffect.enabled = false;
		ObjectPool.Instance.Release<Witch>(this.gameObject);
	}

	IEnumerator DeadProcess()
	{
		m_DeadEffect.enabled = true;

		float fValue = 0.0f;
		while (fValue < 1.0f)
		{
			// The dissolve rises at 1 per second, clamped to end at exactly 1.
			fValue += 1.0f * Time.deltaTime;

			if (fValue > 1.0f)
				fValue = 1.0f;

			m_DeadEffect.Destroyed = fValue;

			yield return null;
		}

		Destroy();
		yield return null;
	}
}
