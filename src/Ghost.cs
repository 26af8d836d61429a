/*
 * Runs a pooled bouncing enemy that splits into two smaller copies when killed. InitEnemy sets a
 * size (BIG, MID or SMALL), which fixes both the scale and the bounce height startY, and gives a
 * random sideways launch. FixedUpdate saves the physics velocity into Vel_in. OnCollisionEnter2D
 * uses that saved value to bounce off walls, ceiling and floor. DieProcess scores the hit, may
 * drop a Cross, and spawns two ghosts one size down, going left and right. DeadProcess then fades
 * this ghost and releases it to the ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ghost : Enemy
{
    /// <summary>
    /// Current size. DieProcess reads it through GetTypeSize to choose the size of the split.
    /// </summary>
    public TypeSize m_NowType;

    public float velX = 10.0f;
    public Vector2 Vel_in = new Vector2(10, 5);
    /// <summary>
    /// Floor bounces aim to reach this height. InitEnemy sets it to 8, 3 or 1 by size.
    /// </summary>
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

   

    /// <summary>
    /// Public because DieProcess here and in the boss spawn ghosts at a given size and position.
    /// </summary>
    public void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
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

        // A larger size gets a larger scale and a higher bounce target: BIG is 1 and 8, MID is
        // 0.75 and 3, SMALL is 0.5 and 1.
        if (m_NowType == TypeSize.BIG)
        {
            transform.localScale = new Vector3(1, 1, 1);
            startY = 8;
        }
        if (m_NowType == TypeSize.MID)
        {
            transform.localScale = new Vector3(0.75f, 0.75f, 1);
            startY = 3;
        }
        if (m_NowType == TypeSize.SMALL)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 1);
            startY = 1;
        }

        if(Dir == Direction.LEFT)
        {
            // Example: LEFT with a roll of 6 launches at (-6, 10).
            Vel_in = new Vector2(-UnityEngine.Random.Range(5.0f,10.0f), 10);
        }
        else
        {
            Vel_in = new Vector2(UnityEngine.Random.Range(5.0f, 10.0f), 10);
        }

        // Seeds the facing check at the spawn point.
        m_oldPosX = transform.position.x;

        m_EnemyScore = 50;
        m_Alive = true;

        velX = 5.0f;

        m_DeadEffect.Destroyed = 0.0f;
        // Clears the tint and death fade left over from a previous use of this pooled object.
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        _rigidbody2D.velocity = Vel_in;
        m_DieScrName = "Ghost";

        // Range(0, 2) returns 0 or 1, choosing one of the two idle animations at random.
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
            // Velocity before the next physics step, used by the collision handler.
            Vel_in = _rigidbody2D.velocity;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Alive)
        {
            // A decreasing x faces the sprite left with a positive x scale, and an increasing x
            // flips it.
            if (m_oldPosX - transform.position.x > 0)
            {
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
            ContactPoint2D contact = coll.contacts[0];

            // Wall hits send the ghost the way the normal points, at velX, keeping the incoming
            // vertical speed.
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
                // A purely vertical hit keeps the sign of horizontal travel at speed velX; with no
                // horizontal travel it stays at 0.
                _rigidbody2D.velocity = new Vector2(velX * (Vel_in.x == 0 ? 0 : Vel_in.x / Mathf.Abs(Vel_in.x)), _rigidbody2D.velocity.y);
            }

            if (contact.normal.y < 0)
            {
                // Ceiling hits send it down at a speed of at least 1.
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
                // Example for a MID ghost at y = -2: height = -5. With gravity -9.81 and
                // gravityScale 1, the jump speed is about 9.9, enough to rise back to y = 3.
                float height = transform.position.y - startY;
                if (height > 0)
                {
                    height = 0;
                }
                float jump_velY = Mathf.Sqrt(2 * height * Physics2D.gravity.y * _rigidbody2D.gravityScale);
                // Touching the floor at or above startY gives 0, so a minimum hop of 1 is used.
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
        
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, this.transform.position);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;
        // Range(0, 100) returns 0 to 99, so 0 to 10 gives an 11% chance.
        if (UnityEngine.Random.Range(0, 100) <= 10)
        {
            GameObject item = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            item.GetComponent<Cross>().Init(transform.position);

        }



        // The split uses the collider that was passed in, both for its position and for the Ghost
        // size read from it.
        Transform trans = col.gameObject.transform;
        if (col.gameObject.GetComponent<Ghost>().GetTypeSize() == TypeSize.BIG)
        {
            // BIG splits into two MID ghosts, and MID into two SMALL. SMALL has no branch, so it
            // spawns nothing.
            GameObject leftGhost = MonoSingleton<ObjectPool>.Instance.GetGameObject<Ghost>();
            leftGhost.GetComponent<Ghost>().InitEnemy(TypeSize.MID, Direction.LEFT, true, trans.position);

            GameObject rightGhost = MonoSingleton<ObjectPool>.Instance.GetGameObject<Ghost>();
            rightGhost.GetComponent<Ghost>().InitEnemy(TypeSize.MID, Direction.RIGHT, true, trans.position);
        }
        else if (col.gameObject.GetComponent<Ghost>().GetTypeSize() == TypeSize.MID)
        {
            GameObject leftGhost = MonoSingleton<ObjectPool>.Instance.GetGameObject<Ghost>();
            leftGhost.GetComponent<Ghost>().InitEnemy(TypeSize.SMALL, Direction.LEFT, true, trans.position);

            GameObject rightGhost = MonoSingleton<ObjectPool>.Instance.GetGameObject<Ghost>();
            rightGhost.GetComponent<Ghost>().InitEnemy(TypeSize.SMALL, Direction.RIGHT, true, trans.position);
        }


        StartCoroutine(DeadProcess());

    }

    /// <summary>
    /// Takes this ghost off the monster list and hands it back to the pool.
    /// </summary>
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Ghost>(gameObject);
    }

    /// <summary>
    /// Raises Destroyed from 0 to 1 over about one second, then calls Destroy.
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
