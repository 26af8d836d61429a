/*
 * A pooled enemy launched once toward the player's position and rotated to face it, after which it
 * flies on physics alone. Any collision while alive ends it through DeadProcess without score.
 * DieProcess, the hit path, first awards score and may drop a Cross. Either way Destroy removes it
 * from the monster list and returns it to the pool.
 */
using UnityEngine;
using System.Collections;

public class VirgineGhost : Enemy
{
    public TypeSize m_NowType;
    public float velX = 10.0f;
    public Vector2 Vel_in = new Vector2(10.0f, 5.0f);
    public float startY = 5.0f;

	public TypeSize GetTypeSize()
	{
		return m_NowType;
	}

	void Start()
    {

    }

	void Awake()
	{
		// It stays not alive until InitEnemy runs, so the callbacks do nothing on a freshly pooled
		// object.
		m_Alive = false;
		_rigidbody2D = GetComponent<Rigidbody2D>();
	}

	override
	public void InitEnemy(Direction Dir)
	{
		InitEnemy(TypeSize.MID, Dir, false, new Vector2(0.0f, 0.0f));
	}

	void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        if (bPosOverride)
            transform.position = PosOverride;
        else
			transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 8.0f, 1.0f);
        m_NowType = type;
        // Only MID and SMALL set a scale; any other size keeps the current one.
        if (type == TypeSize.MID)
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        if (type == TypeSize.SMALL)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        }

		// A single impulse of 600 is applied toward the player. The facing angle comes from atan2,
		// so a player 3 units right and 4 up gives about 53 degrees.
		_rigidbody2D.AddForce((GameManager.Instance.m_Player.gameObject.transform.position - gameObject.transform.position).normalized * 600.0f);
		Vector2 dir = new Vector2(GameManager.Instance.m_Player.gameObject.transform.position.x - transform.position.x,
			GameManager.Instance.m_Player.gameObject.transform.position.y - transform.position.y);
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(0.0f, 0.0f, angle);

        m_oldPosX = transform.position.x;
		m_EnemyScore = 100;
        m_Alive = true;
        velX = 5.0f;
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		m_DieScrName = "VirgineGhost";


		// Integer Random.Range excludes its top, so this picks idle1 or idle2 with equal chance.
		int iLand = Random.Range (0, 2);
		switch (iLand)
		{
		case 0:
			m_animator.Play("idle1");
			break;
		case 1:
			m_animator.Play("idle2");
			break;
		}
	}

	void FixedUpdate()
	{
		if (m_Alive)
		{
			Vel_in = _rigidbody2D.velocity;
		}
	}

	void Update()
	{
		if (m_Alive)
		{
			// X scale is always set negative, and leftward motion also makes y scale negative.
			if (m_oldPosX - transform.position.x > 0.0f)
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), -Mathf.Abs(transform.localScale.y));
			}
			else if (m_oldPosX - transform.position.x < 0.0f)
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
			}

			m_oldPosX = transform.position.x;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (m_Alive)
		{
			// This is cleared before the coroutine starts, so a second contact during the fade
			// does not start another one.
			m_Alive = false;
			StartCoroutine(DeadProcess());
		}
	}

	override
	public void DieProcess(ref Collider2D col, int hit)
	{
		GameManager.Instance.ScorePlus(m_EnemyScore, this.transform.position);
		AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("_hit_sword"));

		m_Alive = false;

		// Values 0 to 10 out of 0 to 99 give an 11% chance of a Cross.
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
        ObjectPool.Instance.Release<VirgineGhost>(this.gameObject);
    }

    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0.0f;
        while (fValue < 1.0f)
        {
            // The dissolve rises at 2 per second, so it finishes in about half a second.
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
