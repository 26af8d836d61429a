/*
 * Runs a large pooled ghost with 20 hit points that bounces like the normal ghosts. Each hit
 * shrinks it, drops a Cross and sheds one small ghost. InitEnemy sets the scale to 3, the HP and a
 * random launch. FixedUpdate and OnCollisionEnter2D share Vel_in to turn contacts into bounces
 * that aim for startY. DieProcess does nothing while m_invincible is set. After a non-fatal hit a
 * colour tween sets that flag, and onInvincibleEnd clears it when the tween completes. At 0 HP
 * DeadProcess fades the boss, and Destroy releases it and calls FeverEnd on the GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ghost_Boss : Enemy
{
    public TypeSize m_NowType;

    /// <summary>
    /// Fixed at 20 by InitEnemy. It serves as the denominator of the shrink ratio.
    /// </summary>
    public int m_maxhp;
    public int m_hp;
    /// <summary>
    /// Set after a non-fatal hit and cleared by onInvincibleEnd. While it is set, hits are ignored
    /// completely.
    /// </summary>
    public bool m_invincible;

    public float velX = 10.0f;
    public Vector2 Vel_in = new Vector2(10, 5);
    public float startY = 5;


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
        _rigidbody2D.velocity = Vel_in;
        m_animator = GetComponent<Animator>();
    }

    public override void InitEnemy( Direction Dir)
    {
        InitEnemy(TypeSize.BIG, Dir, false, new Vector2(0, 0));
    }

   

    private void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        if(false == bPosOverride)
        {
            transform.position = new Vector3(UnityEngine.Random.Range(-15.0f, 15.0f), 8f, 1);
        }
        else
        {
            transform.position = PosOverride;
        }
        
        m_NowType = type;

        // Starts at three times normal size. Each hit shrinks this toward 1.
        transform.localScale = new Vector3(3, 3, 1);
        // Floor bounces aim for y = 2.
        startY = 2;


        if(Dir == Direction.LEFT)
        {
            // Example: LEFT with a roll of 9 gives (-9, 10).
            Vel_in = new Vector2(-UnityEngine.Random.Range(5.0f,10.0f), 10);
        }
        else
        {
            Vel_in = new Vector2(UnityEngine.Random.Range(5.0f, 10.0f), 10);
        }

        m_oldPosX = transform.position.x;

        m_EnemyScore = 50;
        m_Alive = true;

        velX = 5.0f;

        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        _rigidbody2D.velocity = Vel_in;
        m_DieScrName = "Ghost";

        // Both values are reset on each spawn, so a reused pooled boss starts at full health.
        m_hp = m_maxhp = 20;
        switch (UnityEngine.Random.Range(0, 2))
        {
            case 0:
                m_animator.Play("idle");
                break;
            case 1:
                m_animator.Play("idle2");
                break;
        }
    }

    void FixedUpdate()
    {
        if(m_Alive)
        {
            Vel_in = _rigidbody2D.velocity;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Alive)
        {
            if (m_oldPosX - transform.position.x > 0)
            {
                // Facing follows the change in x since the last frame. When x doesn't change, the
                // facing stays the same.
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else if (m_oldPosX - transform.position.x < 0)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else
            {

            }

            m_oldPosX = transform.position.x;
        }
    }


    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_Alive)
        {
            // Only the first contact point is read.
            ContactPoint2D contact = coll.contacts[0];

            if(contact.normal.x < 0)
            {
                _rigidbody2D.velocity = new Vector2(-velX, Vel_in.y);
            }
            else if(contact.normal.x > 0)
            {
                _rigidbody2D.velocity = new Vector2(velX, Vel_in.y);
            }
            else
            {
                // Example: Vel_in.x = -7 gives -7 / 7 = -1, so the new x speed is -5.
                _rigidbody2D.velocity = new Vector2(velX * (Vel_in.x == 0 ? 0 : Vel_in.x / Mathf.Abs(Vel_in.x)), _rigidbody2D.velocity.y);
            }

            if (contact.normal.y < 0)
            {
                // The ceiling bounce always goes down, at a speed of at least 1.
                if (Mathf.Abs(Vel_in.y) < 1)
                {
                    _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -1);
                }
                else
                {
                    _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -Mathf.Abs(Vel_in.y));
                }    
                
            }
            else if(contact.normal.y > 0)
            {
              
                float height = transform.position.y - startY;
                if (height > 0)
                {
                    height = 0;
                }
                // Example: at y = -4, height = -6. With gravity -9.81 and gravityScale 1 the speed
                // is about 10.8, enough to rise to startY. When height is 0 the speed would be 0,
                // so it becomes 1.
                float jump_velY = Mathf.Sqrt(2 * height * Physics2D.gravity.y * _rigidbody2D.gravityScale);
                if (jump_velY == 0)
                {
                    jump_velY = 1;
                }
                _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, jump_velY);
            }

            Vel_in = _rigidbody2D.velocity;
        }
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        
        if (!m_invincible)
        {
            MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, this.transform.position);
            MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));


            // Unlike the other enemies, every counted hit drops a Cross.
            GameObject item = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            item.GetComponent<Cross>().Init(transform.position);

            m_hp = m_hp - 1;
            // Scale is 1 + 2 × hp / maxhp. Examples: 19 HP gives 2.9, 10 HP gives 2.0, and 0 HP
            // gives 1.0.
            transform.localScale = new Vector3((1.0f + 2.0f * ((float)m_hp / (float)m_maxhp)), (1.0f + 2.0f * ((float)m_hp / (float)m_maxhp)), 1);


            Transform trans = col.gameObject.transform;
            GameObject smallGhost = MonoSingleton<ObjectPool>.Instance.GetGameObject<Ghost>();
            // Sheds one SMALL ghost at the passed collider's position. Its direction is 0 or 1
            // cast to Direction.
            smallGhost.GetComponent<Ghost>().InitEnemy(TypeSize.SMALL, (Direction)Random.Range(0, 2), true, trans.position);

            if(m_hp <= 0)
            {
                m_Alive = false;
                StartCoroutine(DeadProcess());
            }
            else
            {
                // The flag stays set until the black shake tween, repeated twice, calls
                // onInvincibleEnd.
                m_invincible = true;
                LeanTween.color(gameObject, new Color(0f, 0f, 0f), 0.1f).setEase(LeanTweenType.easeShake).setRepeat(2).setOnComplete(onInvincibleEnd);
            }
        }

        

    }

    void onInvincibleEnd()
    {
        m_invincible = false;
    }

    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Ghost_Boss>(gameObject);
        // Ends fever only after the boss has been released to the pool.
        MonoSingleton<GameManager>.Instance.FeverEnd();
    }

    /// <summary>
    /// Raises Destroyed from 0 to 1 over about one second, then releases the boss.
    /// </summary>
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;
        float fValue = 0.0f;

        while (fValue < 1)
        {
            fValue += 1.0f * Time.deltaTime;
            if (fValue > 1)
            {
                fValue = 1;
            }
            m_DeadEffect.Destroyed = fValue;

            yield return null;
        }
        Destroy();
        yield return null;
    }
}
