/*
 * Ghost enemy that crosses the screen horizontally at one of three heights. InitEnemy puts it just
 * off one side based on the direction and sets an end point on the opposite side; FixedUpdate
 * moves it a fixed step per physics tick until it passes that point, then releases it to the pool.
 * When killed, DieProcess scores it, plays a hit sound, may drop a Cross and always spawns a big
 * Mimic where it died, then DeadProcess ramps the death effect before Destroy removes it from the
 * monster list and the pool.
 */
using System.Collections;

using UnityEngine;

public class SantaGhost : Enemy
{
    public Direction m_FlyDirection;
    public Vector3 m_TargetPos;
    public Vector3 m_EndPos;

    public ChaseStatus m_Status;

    public float m_fReloadTime;
    public float m_fDefaultReloadTime = 0.7f;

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

        // 0, 1 or 2 picks y = 7, 3 or -2; the same y is used for start and end, so the flight
        // stays level.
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

        // For LEFT it starts at x = 16 and ends at -16; RIGHT mirrors this. Any other direction
        // keeps the random or overridden position and leaves m_EndPos unchanged.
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

        // Zero gravity keeps the ghost on its row; its movement comes only from Translate.
        _rigidbody2D.gravityScale = 0;
        m_EnemyScore = 50;

        m_Alive = true;
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Vector4(1, 1, 1, 1);

        m_Status = ChaseStatus.CHASING;
        m_fReloadTime = m_fDefaultReloadTime;
    }

    void FixedUpdate()
    {
        if (m_Alive)
        {
            if (m_FlyDirection == Direction.LEFT)
            {
                // LEFT keeps a positive x scale and RIGHT a negative one, flipping the sprite
                // horizontally by direction.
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
                    // 0.1 units per fixed step, so the 32-unit crossing from 16 to -16 takes 320
                    // steps.
                    transform.Translate(new Vector3(-0.1f, 0, 0));

                    if (transform.position.x <= m_EndPos.x)
                    {
                        m_Status = ChaseStatus.CHASEEND;
                    }
                }

                if (m_FlyDirection == Direction.RIGHT)
                {
                    transform.Translate(new Vector3(0.1f, 0, 0));

                    if (transform.position.x >= m_EndPos.x)
                    {
                        m_Status = ChaseStatus.CHASEEND;
                    }
                }
            }
            else if (m_Status == ChaseStatus.CHASEEND)
            {
                // Reaching the end releases it without score or death effect.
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

        if (UnityEngine.Random.Range(0, 100) <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        GameObject mimicObject = MonoSingleton<ObjectPool>.Instance.GetGameObject<Mimic>();
        // The Mimic is always created with BIG size, LEFT direction and a position override at
        // this spot.
        mimicObject.GetComponent<Mimic>().InitEnemy(TypeSize.BIG, Direction.LEFT, true, new Vector2(transform.position.x, transform.position.y));

        StartCoroutine(DeadProcess());
    }

    void Destroy()
	{
		MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
		m_DeadEffect.enabled = false;
		MonoSingleton<ObjectPool>.Instance.Release<SantaGhost>(gameObject);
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
