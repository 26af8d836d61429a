/*
 * Runs a spinning, bouncing enemy that spawns high up and moves sideways. On each floor hit it
 * rebounds toward one of three randomly chosen peak heights. FixedUpdate copies the body's
 * velocity into Vel_in, and OnCollisionEnter2D uses that pre-impact value to set the rebound.
 * Update rolls the sprite in its direction of travel. On death it adds score, always spawns a
 * Fire, may drop a Cross and dissolves for about a second before returning to the ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jack : Enemy
{
    public TypeSize m_NowType;
    public float velX = 10.0f;
    /// <summary>
    /// Velocity carried between physics steps, and the launch velocity applied in Awake and
    /// InitEnemy.
    /// </summary>
    public Vector2 Vel_in = new Vector2(10, 5f);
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
        // Always BIG, at a random point, since no position override is passed.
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

        // Only BIG resets the scale; other sizes keep whatever scale the object already had.
        if (type == TypeSize.BIG)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        

        // Random.Range(0, 3) yields 0, 1 or 2, so each peak height of 8, 5 or 2 is equally likely.
        int r = Random.Range(0, 3);
        switch(r)
        {
            case 0:
                startY = 8.0f;
                break;
            case 1:
                startY = 5.0f;
                break;
            case 2:
                startY = 2.0f;
                break;
        }
          


        if (Dir == Direction.LEFT)
        {
            // The launch is 5 to 10 units/s sideways and always 10 units/s upward; rebounds later
            // use velX = 5.
            Vel_in = new Vector2(-Random.Range(5.0f, 10.0f), 10);
        }
        else
        {
            Vel_in = new Vector2(Random.Range(5.0f, 10.0f), 10);
        }
        // Seeds the tracked x so the first Update compares against the spawn point rather than a
        // stale pooled position.
        m_oldPosX = transform.position.x;

        m_EnemyScore = 50;
        m_Alive = true;
        velX = 5.0f;
        // Clears the dissolve amount and tint left from an earlier death of this pooled instance.
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1, 1, 1, 1);

        _rigidbody2D.velocity = Vel_in;
        m_DieScrName = "Jack";
    }

    void FixedUpdate()
    {
        if(m_Alive == true)
        {
            // This runs before the physics step, so Vel_in keeps the velocity from before any
            // impact reported in OnCollisionEnter2D.
            Vel_in = _rigidbody2D.velocity;
        }
    }

    void Update()
    {
        if (m_Alive == true)
        {
            float dis = m_oldPosX - transform.position.x;
            if (dis > 0)
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
                // Spins 100 degrees per second about z: counterclockwise while moving left and
                // clockwise while moving right.
                transform.Rotate(new Vector3(0, 0,  100 * Time.deltaTime));
            }
            else if (dis < 0)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
                transform.Rotate(new Vector3(0, 0, -100 * Time.deltaTime));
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

            // A wall normal picks the rebound direction at speed velX; without a side component it
            // keeps the sign of Vel_in.x, e.g. -7 becomes -5.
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
                // A ceiling hit sends it down at the pre-impact vertical speed, with a floor of 1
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
                // Floor rebound speed is sqrt(2·g·h) to reach startY, e.g. y = 0, startY = 5,
                // gravity -9.81, scale 1 give sqrt(98.1) ≈ 9.9. Above startY the height clamps to
                // 0, and the zero result becomes a 1 unit/s hop.
                float val = transform.position.y - startY;
                if(val > 0)
                {
                    val = 0;
                }

                float up = Mathf.Sqrt(2 * val * Physics2D.gravity.y * _rigidbody2D.gravityScale);
                if(up == 0)
                {
                    up = 1;
                }

                _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, up);
            }

            // Keeps Vel_in in step with the new velocity in case another contact arrives before
            // the next FixedUpdate.
            Vel_in = _rigidbody2D.velocity;
        }
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;
        // Values 0 to 10 out of 0 to 99 give an 11% chance of a Cross.
        int Percent = Random.Range(0, 100);
        if (Percent <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        // Every death spawns a Fire at the death point, unlike the random Cross.
        GameObject obj_fire = MonoSingleton<ObjectPool>.Instance.GetGameObject<Fire>();
        obj_fire.GetComponent<Fire>().Init(transform.position);

        StartCoroutine(DeadProcess());
    }
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Jack>(this.gameObject);
    }
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0;
        // Raises the dissolve amount at 1 per second and clamps it at 1, so pooling happens about
        // one second after death.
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
