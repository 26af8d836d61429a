/*
 * Drives a pooled flying enemy. InitEnemy places it, sets its scale and facing, and pushes it
 * toward the player, while BatInit grows it in over about one second. FixedUpdate records the
 * velocity each physics step so that OnCollisionEnter2D can reflect it, which makes the bat
 * bounce, and Update turns it toward its direction of travel. DieProcess scores the kill, may drop
 * a Cross and starts DeadProcess, which fades the death effect and then returns the object to the
 * ObjectPool. m_Alive gates movement and collision handling between a kill and the next InitEnemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class kabotBat : Enemy {
    public TypeSize m_NowType;
    public float velX = 10.0f;
    public Vector2 Vel_in = new Vector2(10, 5);

    public float startY = 5;


    public TypeSize GetTypeSize() {
        return m_NowType;
    }

    void Start()
    {

    }

    private void Awake()
    {
        // m_Alive stays false until InitEnemy runs, so the per-frame and collision code ignore a
        // bat that has not been placed.
        m_Alive = false;
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    public override void InitEnemy(Direction Dir) {
        InitEnemy(TypeSize.MID, Dir, false, new Vector2(0,0) ) ;
    }

    private void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride) {
        if (bPosOverride) {
            transform.position = PosOverride;
        }
        else {
            // Without an override, the bat spawns at a random x between -15 and 15, at y 8.
            transform.position = new Vector3(Random.Range(-15.0f, 15), 8.0f , 1);
        }

        m_NowType = type;
         // These sizes are replaced within 0.1 s by the growing scale from BatInit.
         if (type == TypeSize.MID) {
            transform.localScale = new Vector3( 0.1f, 0.1f, 1.0f);
        }
        if (type == TypeSize.SMALL) {
            transform.localScale = new Vector3( 0.5f, 0.5f, 1.0f);
        }
        // Applies a force of 500 along the unit vector to the player, fixed at spawn; later motion
        // comes from physics and bounces.
        _rigidbody2D.AddForce( (GameManager.Instance.m_Player.gameObject.transform.position - this.gameObject.transform.position).normalized*500.0f);
        // A player to the left gives a positive x scale and a player to the right a negative one,
        // the same convention Update uses; equal x leaves the scale as it is.
        if (GameManager.Instance.m_Player.transform.position.x< transform.position.x) {
            transform.localScale = new Vector3(Mathf.Abs( transform.localScale.x), transform.localScale.y);

        }
        else if (GameManager.Instance.m_Player.transform.position.x> transform.position.x) {
            transform.localScale = new Vector3(-Mathf.Abs( transform.localScale.x), transform.localScale.y);
        }
        m_oldPosX = transform.position.x;
        m_EnemyScore = 100;
        m_Alive = true;
        this.velX = 5.0f;
        // Resetting Destroyed and the color clears the look left by a previous death when the bat
        // is reused from the pool.
        m_DeadEffect.Destroyed = 0.0f; 
        m_renderer.color = new Color(1, 1, 1, 1);
        m_DieScrName = "KabotBat";

        StartCoroutine(BatInit());


    }

    IEnumerator BatInit() {

        // Scale steps from 0 to 0.9, one step every 0.1 s; each step sets a positive x, and Update
        // reapplies the facing sign on the next frame in which the bat moves.
        for(int ii = 0; ii <  10; ii++) {
            yield return new WaitForSeconds(0.1f);
            transform.localScale = new Vector3(ii*0.1f, ii*0.1f, 1.0f);
        }
    }

    void FixedUpdate() {

        
        if (m_Alive) {
            // Saved for OnCollisionEnter2D, which reflects this value instead of reading the
            // velocity after contact.
            Vel_in = _rigidbody2D.velocity;


        }
       
    }
    void Update() {
        if (m_Alive) {
            // A drop in x means the bat is moving left, which gets a positive x scale, as in
            // InitEnemy.
            if (m_oldPosX - transform.position.x >0.0f) {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y); 
            }
            else if (m_oldPosX - transform.position.x < 0.0f){
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            m_oldPosX = transform.position.x;

        }



    }
    void OnCollisionEnter2D(Collision2D coll) {

        if (m_Alive) {    
           ContactPoint2D contact = coll.contacts[0];
		    // For example, Vel_in (5, -3) against a floor with normal (0, 1) becomes (5, 3).
		    Vector3 tmp = Vector3.Reflect(Vel_in, contact.normal);
		 
           _rigidbody2D.velocity = tmp;

        }
    }
    public override void DieProcess(ref Collider2D col ,int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);

       MonoSingleton<AudioManager>.Instance.PlaySFX( MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

       m_Alive = false;

       // Integer Range gives 0 to 99, so 11 of the 100 values spawn a Cross, an 11% chance.
       if (Random.Range(0,100) <= 10){        //아이템.
            GameObject CrossObject = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            Cross cross = CrossObject.GetComponent<Cross>();
            cross.Init(new Vector2( transform.position.x, transform.position.y));

       }
       StartCoroutine(DeadProcess());
    }


    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(this.gameObject);
        // Disabling the effect before release keeps a reused bat from showing it; InitEnemy resets
        // its value.
        m_DeadEffect.enabled = false;

        MonoSingleton<ObjectPool>.Instance.Release<kabotBat>(this.gameObject);
    }

    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0.0f;

        while (fValue < 1.0f)
        {
            // At 2 per second the fade lasts about 0.5 s before the bat is released.
            fValue += 2.0f * Time.deltaTime;

            if (fValue > 1.0f)
            {
                fValue = 1.0f;
            }

            m_DeadEffect.Destroyed = fValue;

            yield return null;
        }

        Destroy();

        yield return null;
    }




}
