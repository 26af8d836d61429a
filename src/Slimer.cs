/*
 * A bouncing enemy that is taken from the object pool, reset by InitEnemy and then moved by the
 * physics engine. FixedUpdate records the rigidbody velocity into Vel_in, and OnCollisionEnter2D
 * uses that record to rebound off sideways contacts and to hop back toward startY after an
 * upward-normal contact. Each such hop restores one hit point up to 3, each hit in DieProcess
 * removes one, and the idle animation follows m_HP. At zero it scores and may drop a Cross, then
 * DeadProcess fades it out before Destroy returns it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Slimer : Enemy
{
    public TypeSize m_NowType;
    public float velX = 10.0f;
    public Vector2 Vel_in = new Vector2(10.0f, 5.0f);
    public float startY = 5.0f;
    public Direction m_Dir;
    /// <summary>
    /// Hit points stay between 1 and 3 while alive, and the idle animation suffix matches them.
    /// </summary>
    public int m_HP;
	public Vector2 SavedVel;

	public TypeSize GetTypeSize()
	{
		return m_NowType;
	}

    void Start()
    {
        
    }

    void Awake()
    {
		_rigidbody2D = GetComponent<Rigidbody2D>();
        // Until InitEnemy runs, this uses the field default of (10, 5).
        _rigidbody2D.velocity = Vel_in;

		m_animator = GetComponent<Animator>();
    }

    override
    public void InitEnemy(Direction Dir)
    {
        // The public entry point always spawns a BIG slime at a random x between -15 and 15 at
        // height 8.
        InitEnemy(TypeSize.BIG, Dir, false, new Vector2(0.0f, 0.0f));
    }

    void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        if (bPosOverride)
            transform.position = PosOverride;
        else
            transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 8.0f, 1.0f);
        m_NowType = type;
        
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


        // This is the height that the hop formula in OnCollisionEnter2D aims to rise back to.
        startY = 2.0f;
        if (Dir == Direction.LEFT)
        {
            // Horizontal launch speed is random between 5 and 10, signed by direction, and
            // vertical speed is 10.
            Vel_in = new Vector2(-Random.Range(5.0f, 10.0f), 10.0f);
            m_Dir = Direction.LEFT;
        }
        else
        {
            m_Dir = Direction.RIGHT;
            Vel_in = new Vector2(Random.Range(5.0f, 10.0f), 10.0f);
        }
        m_oldPosX = transform.position.x;
        m_EnemyScore = 100;
        m_Alive = true;
        velX = 5.0f;
        m_HP = 1;
        // A pooled object keeps the dissolve amount and tint from its last death, so both are
        // reset here.
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_rigidbody2D.velocity = Vel_in;

		m_DieScrName = "Slimer";

		m_animator.Play("idle1");
    }

    void FixedUpdate()
    {
        if (m_Alive)
        {
            // OnCollisionEnter2D works from this velocity, recorded at the last physics step,
            // rather than from the velocity the contact has already changed.
            Vel_in = _rigidbody2D.velocity;
        }
    }

	void Update()
	{
		if (m_Alive)
		{
			// If x decreased since the last frame, x scale becomes positive and direction LEFT. If
			// x increased, x scale becomes negative and direction RIGHT. With no movement, neither
			// changes.
			if (m_oldPosX - transform.position.x > 0.0f)
			{
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
				m_Dir = Direction.LEFT;
			}
			else if (m_oldPosX - transform.position.x < 0.0f)
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
				m_Dir = Direction.RIGHT;
			}

			m_oldPosX = transform.position.x;
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (m_Alive)
		{
			// Only the first contact point is used.
			ContactPoint2D contact = coll.contacts[0];
			if (contact.normal.x < 0.0f)
			{
				_rigidbody2D.velocity = new Vector2(-velX, Vel_in.y);
			}
			else if (contact.normal.x > 0.0f)
			{
				_rigidbody2D.velocity = new Vector2(velX, Vel_in.y);
			}
			else
			{
				// With no sideways normal, speed becomes velX in the sign of the recorded motion,
				// or zero. For example, Vel_in.x of -7 gives -5.
				_rigidbody2D.velocity = new Vector2(velX * (Vel_in.x == 0 ? 0 : Vel_in.x / Mathf.Abs(Vel_in.x)), _rigidbody2D.velocity.y);
			}

			if (contact.normal.y < 0.0f)
			{
				// A downward normal sends it down at the recorded vertical speed, but never slower
				// than 1.
				if (Mathf.Abs(Vel_in.y) < 1.0f)
				{
					_rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -1.0f);
				}
				else
				{
					_rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -Mathf.Abs(Vel_in.y));
				}
			}
			else if (contact.normal.y > 0.0f)
			{
				// v² = 2gh gives the speed needed to rise back to startY. GapY is clamped to zero
				// or below and a downward gravity has negative y, so the product is non-negative.
				// For example, y -2, startY 2, gravity -9.81 and scale 1 give sqrt(78.48) ≈ 8.86.
				float GapY = transform.position.y - startY;
				if (GapY > 0)
					GapY = 0.0f;
				float velY = Mathf.Sqrt(2 * GapY * Physics2D.gravity.y * _rigidbody2D.gravityScale);
				// At or above startY the result is zero, so a hop of 1 is used instead.
				if (velY == 0.0f)
					velY = 1.0f;
				_rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, velY);

				m_HP += 1;
				if (m_HP >= 3)
					m_HP = 3;

				switch (m_HP)
				{
				case 1:
					m_animator.Play("idle1");
					break;
				case 2:
					m_animator.Play("idle2");
					break;
				case 3:
					m_animator.Play("idle3");
					break;
				}
			}

			Vel_in = _rigidbody2D.velocity;
		}
	}

    override
    public void DieProcess(ref Collider2D col, int hit)
    {
        // With 2 or 3 points before the hit it survives and drops to the lower idle animation.
        m_HP -= 1;
        switch (m_HP)
        {
            case 1:
			m_animator.Play("idle1");
			break;
		case 2:
			m_animator.Play("idle2");
			break;
		case 3:
			m_animator.Play("idle3");
                break;
        }

        if (m_HP == 0)
        {
            GameManager.Instance.ScorePlus(m_EnemyScore, this.transform.position);
            AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("_hit_sword"));

            m_Alive = false;

            // Integer Random.Range yields 0 to 99, so the values 0 to 10 give an 11% chance of a
            // Cross.
            if (Random.Range(0, 100) <= 10)
            {
                GameObject obj = ObjectPool.Instance.GetGameObject<Cross>();
                obj.GetComponent<Cross>().Init(this.transform.position);
            }
            StartCoroutine(DeadProcess());
        }
        else
        {
			AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("_hit_sword"));
			// A survivor reverses its horizontal motion and heads upward at its current vertical
			// speed.
			Vector2 newVelocity = new Vector2(_rigidbody2D.velocity.x * -1.0f, Mathf.Abs(_rigidbody2D.velocity.y));
			_rigidbody2D.velocity = newVelocity;
			Vel_in = newVelocity;
        }
    }

    void Destroy()
    {
		GameManager.Instance.m_MonsterList.Remove(this.gameObject);

        m_DeadEffect.enabled = false;
        ObjectPool.Instance.Release<Slimer>(this.gameObject);
    }

    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        // The dissolve rises at 1 per second, so it lasts about one second. It is clamped so the
        // final frame shows exactly 1.
        float fValue = 0.0f;
        while (fValue < 1.0f)
        {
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
