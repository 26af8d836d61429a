/*
 * Flying enemy that crosses the screen on one of three rows and drops bombs as it goes. It starts
 * just off one side, moves 0.2 units per physics tick toward an end point on the other side, and
 * releases itself to the pool on arrival. While crossing, a countdown spawns a Bomb from the pool
 * each time it runs out. Killing it awards 100 points, plays a hit sound, may drop a Cross and
 * ramps the death effect through DeadProcess before release.
 */
using System.Collections;

using UnityEngine;

public class Scream : Enemy
{
	public Direction m_FlyDirection;
	public Vector3 m_TargetPos;
	public Vector3 m_EndPos;

	public ChaseStatus m_Status;

	public float m_fReloadTime;
	float m_fDefaultReloadTime = 1.5f;

	void Start()
	{
	}

	public override void InitEnemy(Direction Dir)
	{
		InitEnemy(TypeSize.MID, Dir, false, new Vector2(0, 0));
	}

	void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
	{
		if (bPosOverride)
		{
			transform.position = PosOverride;
		}
		else
		{
			transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 6, 1);
		}

		m_FlyDirection = Dir;
		float fPosY = 0.0f;

		switch (Random.Range(0, 3))
		{
			case 0:
				fPosY = 7;
				break;

			case 1:
				fPosY = 3;
				break;

			case 2:
				fPosY = -2;
				break;
		}

		transform.localScale = new Vector3(1, 1, 1);

		if (Dir == Direction.LEFT)
		{
			transform.position = new Vector3(16, fPosY, 1);
			m_EndPos = new Vector3(-16, fPosY, 1);
		}
		else if (Dir == Direction.RIGHT)
		{
			transform.position = new Vector3(-16, fPosY, 1);
			m_EndPos = new Vector3(16, fPosY, 1);
		}

		m_oldPosX = transform.position.x;

		_rigidbody2D.gravityScale = 0;
		m_EnemyScore = 100;

		m_Alive = true;
		m_DeadEffect.Destroyed = 0.0f;
		m_renderer.color = new Vector4(1, 1, 1, 1);

		m_Status = ChaseStatus.CHASING;
		// The first bomb comes after a random 0.5 to 1.5 seconds, which varies the first drop
		// between instances; later bombs come every 1.5 seconds.
		m_fReloadTime = UnityEngine.Random.Range(0.5f, m_fDefaultReloadTime);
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
			else
			{
			}

			if (m_Status == ChaseStatus.CHASING)
			{
				if (m_FlyDirection == Direction.LEFT)
				{
					// At 0.2 units per fixed step, the 32-unit crossing takes 160 steps.
					transform.Translate(new Vector3(-0.2f, 0, 0));

					if (transform.position.x <= m_EndPos.x)
					{
						m_Status = ChaseStatus.CHASEEND;
					}
				}

				if (m_FlyDirection == Direction.RIGHT)
				{
					transform.Translate(new Vector3(0.2f, 0, 0));

					if (transform.position.x >= m_EndPos.x)
					{
						m_Status = ChaseStatus.CHASEEND;
					}
				}

				// The countdown runs only while CHASING, uses deltaTime inside FixedUpdate (the
				// fixed step there), and resets to the full 1.5 s after each bomb.
				m_fReloadTime -= Time.deltaTime;

				if (m_fReloadTime <= 0.0f)
				{
					GameObject bombObject = MonoSingleton<ObjectPool>.Instance.GetGameObject<Bomb>();
					bombObject.GetComponent<Bomb>().Init(transform.position);
					m_fReloadTime = m_fDefaultReloadTime;
				}
			}
			else if (m_Status == ChaseStatus.CHASEEND)
			{
				Destroy();
			}

			m_oldPosX = transform.position.x;
		}
	}
	void Update()
	{

	}

    public override void DieProcess(ref Collider2D col, int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);

        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;

        // Values 0 to 10 out of 0..99 give an 11 in 100 chance.
        if (UnityEngine.Random.Range(0, 100) <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        StartCoroutine(DeadProcess());
    }

	void Destroy()
	{
		MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
		m_DeadEffect.enabled = false;
		MonoSingleton<ObjectPool>.Instance.Release<Scream>(gameObject);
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
