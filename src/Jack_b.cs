/*
 * Runs a spinning, bouncing enemy that spawns high up and travels sideways, rebounding on each
 * floor hit toward one of three random peak heights. Vel_in, recorded in FixedUpdate, gives
 * OnCollisionEnter2D the pre-impact velocity it needs to set the rebound. Update rolls the sprite
 * in its direction of travel. On death it adds score, may drop a Cross and dissolves for about a
 * second before returning to the ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jack_b : Enemy
{
    public TypeSize m_NowType;
    public float velX = 10.0f;
    /// <summary>
    /// Velocity carried between physics steps; it also serves as the launch velocity in Awake and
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
        // Always BIG at a random point; the position override is never set here.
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

        // Only BIG resets the scale; any other size keeps the existing scale.
        if (type == TypeSize.BIG)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        

        // 0, 1 and 2 are equally likely, giving peak heights of 8, 5 or 2.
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
            // Launches at 5 to 10 units/s sideways and 10 units/s up; rebounds afterwards use velX
            // = 5.
            Vel_in = new Vector2(-Random.Range(5.0f, 10.0f), 10);
        }
        else
        {
            Vel_in = new Vector2(Random.Range(5.0f, 10.0f), 10);
        }
        // Seeds the tracked x from the spawn point so the first Update does not use a position
        // from the pooled object's last use.
        m_oldPosX = transform.position.x;

        m_EnemyScore = 50;
        m_Alive = true;
        velX = 5.0f;
        // Resets the dissolve and tint from a previous death of this reused instance.
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1, 1, 1, 1);

        _rigidbody2D.velocity = Vel_in;
        m_DieScrName = "Jack_b";
    }

    void FixedUpdate()
    {
        if(m_Alive == true)
        {
            // Runs before the physics step, so the value stays pre-impact for OnCollisionEnter2D.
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
                // Rolls at 100 degrees per second, counterclockwise while moving left and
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

            // The wall normal picks the rebound direction at speed velX; otherwise the sign of
            // Vel_in.x is kept, e.g. 8 becomes 5.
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
                // A ceiling hit pushes it down at the pre-impact vertical speed, at least 1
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
                // Floor launch speed is sqrt(2·g·h) to rise to startY, e.g. y = 0, startY = 2,
                // gravity -9.81, scale 1 give about 6.26. At or above startY the height clamps to
                // 0 and the result becomes a 1 unit/s hop.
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

            Vel_in = _rigidbody2D.velocity;
        }
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;
        // 11 of the 100 possible values succeed, an 11% Cross drop chance.
        int Percent = Random.Range(0, 100);
        if (Percent <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        // m_Alive is already false, so steering and rebounds stop during the dissolve.
        StartCoroutine(DeadProcess());
    }
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Jack_b>(this.gameObject);
    }
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0;
        // Raises the dissolve amount at 1 per second, clamped at 1, so pooling follows about one
        // second later.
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
