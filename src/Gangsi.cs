/*
 * Runs a pooled enemy that bounces around the arena and pauses on each floor landing before it
 * jumps again. InitEnemy places the body and sets its first velocity. FixedUpdate copies the
 * physics velocity into Vel_in, and OnCollisionEnter2D builds the response to each contact from
 * that copy. A floor contact stores the next jump in SavedVel and stops the body. WaitJump then
 * JumpStart play the wait and jump animations and restore SavedVel. DieProcess scores the hit and
 * starts DeadProcess, which fades the body and releases it back to the ObjectPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gangsi : Enemy
{
    /// <summary>
    /// Set from InitEnemy's type argument and returned by GetTypeSize; the public InitEnemy always
    /// passes BIG.
    /// </summary>
    public TypeSize    m_NowType;
    public Direction   m_Dir;
    public GansiStatus m_Status;

    /// <summary>
    /// Jump velocity computed on a floor landing, held while the body waits and put back by
    /// JumpStart.
    /// </summary>
    public Vector2 SavedVel;
    public float velX = 10.0f;
    /// <summary>
    /// Velocity from the last FixedUpdate or collision. The collision handler reads this copy so it
    /// works from the motion before the contact, not from the rigidbody's current velocity.
    /// </summary>
    public Vector2 Vel_in = new Vector2(10, 5);
    /// <summary>
    /// Height the floor bounce aims to reach. InitEnemy resets it to 2.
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
        // Public spawn path: a random position and no position override.
        InitEnemy(TypeSize.BIG, Dir, false, new Vector2(0, 0));
    }

    private void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        if (false == bPosOverride)
        {
                // Spawns at a random x in [-15, 15] at height 8.
                transform.position = new Vector3(UnityEngine.Random.Range(-15.0f, 15.0f), 8f, 1);
        }
        else
        {
            transform.position = PosOverride;
        }

        m_NowType = type;

        transform.localScale = new Vector3(1, 1, 1);
        // Rewritten on every spawn so a pooled object doesn't keep an old value.
        startY = 2;

        if (Dir == Direction.LEFT)
        {
            // Example: Dir LEFT with a roll of 7.3 gives (-7.3, 10), up and to the left.
            Vel_in = new Vector2(-UnityEngine.Random.Range(5.0f, 10.0f), 10);
            m_Dir = Direction.LEFT;
        }
        else
        {
            m_Dir = Direction.RIGHT;
            Vel_in = new Vector2(UnityEngine.Random.Range(5.0f, 10.0f), 10);   
        }

        // Seeds the last-x record so the first Update compares against the spawn point.
        m_oldPosX = transform.position.x;

        m_EnemyScore = 100;
        m_Alive = true;

        velX = 5.0f;

        // Clears the death fade and tint left over from a previous use of this pooled object.
        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        _rigidbody2D.velocity = Vel_in;
        m_DieScrName = "Gangsi";
        m_animator.Play("idle");
        m_Status = GansiStatus.FLY;
    }

    void FixedUpdate()
    {
        if(m_Alive)
        {
            // Recorded only while alive, so the handlers below always see the latest pre-contact
            // velocity.
            Vel_in = _rigidbody2D.velocity;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Alive)
        {
            if (m_Status != GansiStatus.WAIT)
            {
                // Facing follows the change in x: moving left keeps a positive x scale, moving
                // right makes it negative. With no change the facing stays as it was.
                if (m_oldPosX - transform.position.x > 0)
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
                    m_Dir = Direction.LEFT;
                }
                else if (m_oldPosX - transform.position.x < 0)
                {
                    transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
                    m_Dir = Direction.RIGHT;
                }
            }
            else
            {
                // While waiting the body isn't moving, so facing comes from the stored m_Dir
                // instead.
                if(m_Dir == Direction.RIGHT)
                {
                    transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
                }
                else if (m_Dir == Direction.LEFT)
                {
                    transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
                }
            }


            m_oldPosX = transform.position.x;
        }
    }


    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_Alive)
        {
            // Only the first contact point is used.
            ContactPoint2D contact = coll.contacts[0];

            // A contact normal pointing left sends the body left at velX and keeps the incoming
            // vertical speed. A normal pointing right does the mirror of this.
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
                // A purely vertical hit keeps the sign of horizontal travel at speed velX; with no
                // horizontal travel it stays at 0.
                _rigidbody2D.velocity = new Vector2(velX * (Vel_in.x == 0 ? 0 : Vel_in.x / Mathf.Abs(Vel_in.x)), _rigidbody2D.velocity.y);
            }

            if (contact.normal.y < 0)
            {
                // A ceiling hit always sends the body downward, at a speed of at least 1.
                if (Mathf.Abs(Vel_in.y) < 1)
                {
                    _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -1);
                }
                else
                {
                    _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, -Mathf.Abs(Vel_in.y));
                }

            }
            else if (contact.normal.y > 0)
            {
                // The distance below startY, clamped so a body at or above startY gets 0.
                float height = transform.position.y - startY;
                if (height > 0)
                {
                    height = 0;
                }
                // This is the speed that rises exactly to startY. Example: y = -3 and startY = 2
                // give height -5; with gravity -9.81 and gravityScale 1 the speed is sqrt(98.1),
                // about 9.9.
                float jump_velY = Mathf.Sqrt(2 * height * Physics2D.gravity.y * _rigidbody2D.gravityScale);
                // When the body is at or above startY the speed would be 0, so it gets a small hop
                // of 1 instead.
                if (jump_velY == 0)
                {
                    jump_velY = 1;
                }   
                _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, jump_velY);

                // The jump is stored and the body stopped, so it sits still through WaitJump.
                SavedVel = _rigidbody2D.velocity;
                _rigidbody2D.velocity = Vel_in = new Vector2(0, 0);
                StartCoroutine(WaitJump());
            }

            // After a floor landing this stores (0, 0).
            Vel_in = _rigidbody2D.velocity;
        }
    }

    /// <summary>
    /// Timeline after a landing: 2 s in WAIT, then 0.15 s in JUMP, then the saved velocity is
    /// restored.
    /// </summary>
    IEnumerator WaitJump()
    {
        m_animator.Play("wait");
        m_Status = GansiStatus.WAIT;

        yield return new WaitForSeconds(2f);

        // A body killed during the pause stays where it is.
        if (m_Alive)
        {
            StartCoroutine(JumpStart());
        }
    }

    IEnumerator JumpStart()
    {
        m_animator.Play("jump");
        m_Status = GansiStatus.JUMP;

        yield return new WaitForSeconds(0.15f);
        if (m_Alive)
        {
            m_animator.Play("idle");
            // Restores the jump only if the body is still alive after the jump delay.
            _rigidbody2D.velocity = Vel_in = SavedVel;
        }
    }

    /// <summary>
    /// Scores and plays the hit sound, then marks the body dead so the movement code stops.
    /// </summary>
    public override void DieProcess(ref Collider2D col, int hit)
    {
        
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, this.transform.position);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;
        // Range(0, 100) returns 0 to 99, so the values 0 to 10 give an 11% drop chance.
        if (UnityEngine.Random.Range(0, 100) <= 10)
        {
            GameObject item = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            item.GetComponent<Cross>().Init(transform.position);

        }


        StartCoroutine(DeadProcess());
    }

    void Destroy()
    {
        // Removes the body from the monster list before the pool takes it back.
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Gangsi>(gameObject);
    }

    /// <summary>
    /// Raises the Destroyed value from 0 to 1 over about one second of frames, then releases the
    /// body.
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
