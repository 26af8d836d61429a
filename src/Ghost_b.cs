/*
 * Drives a bouncing enemy that spawns high up, moves sideways at a fixed speed and rebounds off
 * floors so that each bounce peaks near a height set by its size. FixedUpdate copies the body's
 * velocity into Vel_in. OnCollisionEnter2D reads that pre-impact value to build the rebound.
 * Update turns the sprite to face its direction of travel. On death it adds score, may drop a
 * Cross, plays a one-second dissolve and then returns itself to the ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ghost_b : Enemy
{
    public TypeSize m_NowType;
    public float velX = 10.0f;
    /// <summary>
    /// Velocity carried between physics steps; it is also the launch velocity applied in Awake and
    /// InitEnemy.
    /// </summary>
    public Vector2 Vel_in = new Vector2(10, 5f);
    /// <summary>
    /// Target peak height for floor bounces, set from the size in InitEnemy.
    /// </summary>
    public float startY = 5.0f;
    
    void Start()
    {
    }
    public TypeSize GetTypeSize()
    {
        return m_NowType;
    }
    void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _rigidbody2D.velocity = Vel_in;

        m_animator = GetComponent<Animator>();
    }
    public override void InitEnemy(Direction Dir)
    {
        // Always spawns at BIG size at a random point, because no position override is passed.
        InitEnemy(TypeSize.BIG, Dir, false, new Vector2(0,0));
    }
    void InitEnemy(TypeSize type, Direction Dir,bool bPosOverride, Vector3 PosOverride)
    {
        if (bPosOverride)
        {
            transform.position = PosOverride;
        }
        else
        {
            transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 8, 1);
        }
        
        m_NowType = type;

        // Size sets both the scale and the bounce peak height: BIG 8, MID 3, SMALL 1.
        if (type == TypeSize.BIG)
        {
            transform.localScale = new Vector3(1, 1, 1);
            startY = 8;
        }
        if (type == TypeSize.MID)
        {
            transform.localScale = new Vector3(0.75f, 0.75f, 1);
            startY = 3;
        }
        if (type == TypeSize.SMALL)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 1);
            startY = 1;
        }

        if(Dir == Direction.LEFT)
        {
            // The launch is 5 to 10 units/s sideways and always 10 units/s upward; later rebounds
            // use the slower velX instead.
            Vel_in = new Vector2(-Random.Range(5.0f, 10.0f), 10);
        }
        else
        {
            Vel_in = new Vector2(Random.Range(5.0f, 10.0f), 10);
        }
        // Seeds the tracked x so the first Update compares against the spawn point, not a position
        // left over from the pooled object's previous use.
        m_oldPosX = transform.position.x;

        m_EnemyScore = 50;
        m_Alive = true;
        velX = 5.0f;
        // Clears the dissolve amount and tint left from an earlier death, because instances are
        // reused from the pool.
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1, 1, 1, 1);
        _rigidbody2D.velocity = Vel_in;
        m_DieScrName = "Ghost_b";

        m_animator.Play("idle_b");
    }

    void FixedUpdate()
    {
        if(m_Alive == true)
        {
            // This runs before the physics step, so Vel_in holds the velocity from before any
            // impact that OnCollisionEnter2D then handles.
            Vel_in = _rigidbody2D.velocity;
        }
    }
    void Update()
    {
        if (m_Alive == true)
        {
            // Positive when the body moved left since the last frame; scale x becomes positive
            // then and negative when it moves right; no movement leaves the facing as it is.
            float dis = m_oldPosX - transform.position.x;
            if (dis > 0)
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else if (dis < 0)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else
            {
            }
            m_oldPosX = transform.position.x;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_Alive == true)
        {
            ContactPoint2D contact = coll.contacts[0];

            // A normal pointing left sends it left at velX, and one pointing right sends it right;
            // with no side component it keeps the sign of Vel_in.x, e.g. Vel_in.x = -7 and velX =
            // 5 give -5.
            if (contact.normal.x < 0)
            {
                _rigidbody2D.velocity = new Vector2(-velX, Vel_in.y);
            }
            else if (contact.normal.x > 0)
            {
                _rigidbody2D.velocity = new Vector2(velX, Vel_in.y);
            }
            else
            {
                _rigidbody2D.velocity = new Vector2(velX * (Vel_in.x == 0 ? 0 : Vel_in.x / Mathf.Abs(Vel_in.x)), _rigidbody2D.velocity.y);
            }

            if (contact.normal.y < 0)
            {
                // On a ceiling hit it moves down at the pre-impact vertical speed, but at least 1
                // unit/s.
                if (Mathf.Abs(Vel_in.y) < 1.0f)
                {
                    _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -1.0f);
                }
                else
                {
                    _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -Mathf.Abs(Vel_in.y));
                }
            }
            else if (contact.normal.y > 0)
            {
                // On a floor hit, v = sqrt(2·g·h) is the launch speed that rises from the current
                // y to startY, e.g. y = 2, startY = 8, gravity -9.81, scale 1 give sqrt(117.72) ≈
                // 10.85. Above startY the height is clamped to 0, so the result is 0, which
                // becomes a 1 unit/s hop.
                float val = transform.position.y - startY;
                if (val > 0)
                {
                    val = 0;
                }

                float up = Mathf.Sqrt(2 * val * Physics2D.gravity.y * _rigidbody2D.gravityScale);
                if (up == 0)
                {
                    up = 1;
                }

                _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, up);
            }

            Vel_in = _rigidbody2D.velocity;
        }
    }
    public override void DieProcess(ref Collider2D col, int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;
        // Integer Random.Range excludes 100, so the values 0 to 10 are 11 of 100: an 11% chance to
        // drop a Cross.
        int Percent = Random.Range(0, 100);
        if(Percent <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        // With m_Alive false, movement, facing and rebounds stop while the dissolve plays.
        StartCoroutine(DeadProcess());
    }
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Ghost_b>(this.gameObject);
    }
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0;
        // Raises the dissolve amount by 1 per second and clamps it at 1, so the effect lasts about
        // one second before the object is pooled.
        while (fValue < 1.0f)
        {
            fValue += 1.0f * Time.deltaTime;
            if (fValue > 1)
                fValue = 1;

            m_DeadEffect.Destroyed = fValue;
            yield return null;
        }
        Destroy();

        yield return null;
    }
}
