/*
 * HJ has a NORMAL and a TIRED form and survives one hit. NORMAL moves at 4 with a refill of 1.5.
 * The first DieProcess switches to TIRED, with speed 2, refill 3 and the tired walk animation, and
 * starts about a second of invincibility driven by a repeating colour tween. A hit while TIRED and
 * not invincible ends the game. Attacks run in stages: Attack starts the animation, DoAttack
 * launches an HJAttack with speed 10, and AttackEnd refills and unlocks.
 */
using UnityEngine;

public class HJ : Player
{
    bool m_invincible = false;
    bool m_bAttacking = false;
    private HJType m_Type;

    float m_normalSpeed = 4f;
    float m_tiredSpeed = 2f;

    float m_normalRemainFire = 1.5f;
    float m_tiredRemainFire = 3f;
    public override void Init()
    {
        m_speed = m_normalSpeed;
        m_RemainFire = m_DefaultReaminFire = m_normalRemainFire;
        m_Type = HJType.NORMAL;
        walkAniName = "normal_walk";
        m_invincible = false;
    }

    public override void Attack()
    {
        // m_bAttacking blocks a new attack until AttackEnd or AttackCancel clears it, so repeated
        // calls during the animation are ignored.
        if(m_bAttacking == false)
        {
            if (m_Direction != Direction.CENTER)
                m_Direction = Direction.CENTER;

            animator.Rebind();
            animator.Play("attack");

            m_bAttacking = true;
        }
    }

    void DoAttack()
    {
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("MissKim"));

        GameObject hjAttack = MonoSingleton<ObjectPool>.Instance.GetGameObject<HJAttack>();
        hjAttack.GetComponent<HJAttack>().Init(transform.position, 10);
    }

    void AttackEnd()
    {
        m_RemainFire = m_DefaultReaminFire;
        m_bAttacking = false;
    }

	public override void AttackCancel()
	{
        if (m_bAttacking == true)
        {
            m_RemainFire = m_DefaultReaminFire;
            m_bAttacking = false;
        }
    }
    public override void DieProcess(string DieSCRfile)
    {
        if (m_invincible == false)
        {
            if (m_Type == HJType.NORMAL)
            {
                m_speed = m_tiredSpeed;
                m_RemainFire = m_DefaultReaminFire = m_tiredRemainFire;
                m_Type = HJType.TIRED;
                walkAniName = "tired_walk";
                animator.Play(walkAniName);

                m_invincible = true;
                // Ten repeats of a 0.1 s shake keep m_invincible set, so hits in that time change
                // nothing until invincibleEnd runs.
                LeanTween.color(gameObject, new Color(0, 0, 0), 0.1f).setEase(LeanTweenType.easeShake).setRepeat(10).setOnComplete(invincibleEnd);
            }
            else
            {
                m_bDie = true;
                LeanTween.moveY(gameObject, transform.position.y + 2f, 0.2f).setOnComplete(DieProcess2);
                MonoSingleton<GameManager>.Instance.GameEndProcess(DieSCRfile);
            }
        }
    }

    void invincibleEnd()
    {
        m_invincible = false;
    }
    void DieProcess2()
    {
        LeanTween.moveY(gameObject, transform.position.y - 10, 0.2f);
    }
	public override void FeverStart()
	{
        m_RemainFire = m_DefaultReaminFire = 0.5f;
    }
	/// <summary>
	/// Picks the refill by the current form, so ending fever after the switch to TIRED gives 3
	/// instead of the normal 1.5.
	/// </summary>
	public override void FeverEnd()
	{
		if (m_Type == HJType.NORMAL)
			m_RemainFire = m_DefaultReaminFire = m_normalRemainFire = 1.5f;
		else
			m_RemainFire = m_DefaultReaminFire = m_tiredRemainFire = 3f;
	}
}
