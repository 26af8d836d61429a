/*
 * Kunoich moves at 7 with a refill of 1 and attacks in stages. Attack plays the current form's
 * idle clip and locks further attacks, DoAttack throws a Suriken at speed 10, and AttackEnd
 * refills, unlocks and counts finished attacks made in NORMAL form. Every tenth counted attack
 * turns it into SMOKE, which locks movement until SmokeStartMotion clears it. In SMOKE form a hit
 * only reverts it to NORMAL with brief invincibility, while a hit in NORMAL form ends the game.
 */
using UnityEngine;

public class Kunoich : Player
{
    bool m_invincible = false;
    int m_smokeCounter = 0;
    bool m_bAttacking = false;
    private KunoichType m_Type;

    float m_normalSpeed = 7f;
    float m_normalRemainFire = 1f;

    public override void Init()
    {
        m_speed = m_normalSpeed;
        m_RemainFire = m_DefaultReaminFire = m_normalRemainFire;
        m_Type = KunoichType.NORMAL;
        walkAniName = "walk";
        m_invincible = false;
    }

    public override void Attack()
    {
        if (m_bAttacking == false)
        {
            if (m_Direction != Direction.CENTER)
                m_Direction = Direction.CENTER;

            animator.Rebind();
            if (m_Type == KunoichType.NORMAL)
                animator.Play("idle");
            else
                animator.Play("smoke_idle");
            m_bAttacking = true;
        }
               
    }

    void DoAttack()
    {
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Kunoichi"));

        GameObject suriken = MonoSingleton<ObjectPool>.Instance.GetGameObject<Suriken>();
        suriken.GetComponent<Suriken>().Init(transform.position, 10);
    }
    void AttackEnd()
    {
        m_RemainFire = m_DefaultReaminFire;
        m_bAttacking = false;
        if(m_Type == KunoichType.NORMAL)
		{
            // The counter grows only in NORMAL form and is reset on entering SMOKE, so after a hit
            // knocks it out of SMOKE it needs ten more attacks starting from 0.
            m_smokeCounter++;
		}
        if (m_smokeCounter == 10)
        {
            m_smokeCounter = 0;
            m_Type = KunoichType.SMOKE;
            animator.Play("smoke_start");
            walkAniName = "smoke_walk";
            // Movement stays locked until SmokeStartMotion runs, and nothing else in this class
            // clears it.
            m_bMoveLock = true;
        }
    }
    void SmokeStartMotion()
	{
        m_bMoveLock = false;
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
            if (m_Type != KunoichType.SMOKE)
            {
                m_bDie = true;
                LeanTween.moveY(gameObject, transform.position.y + 2f, 0.2f).setOnComplete(DieProcess2);
                MonoSingleton<GameManager>.Instance.GameEndProcess(DieSCRfile);
            }
            else if (m_Type == KunoichType.SMOKE)
            {
                m_Type = KunoichType.NORMAL;
                walkAniName = "walk";
                animator.Play(walkAniName);

                m_invincible = true;
                // Ten repeats of a 0.1 s shake keep m_invincible set, so further hits are ignored
                // until invincibleEnd.
                LeanTween.color(gameObject, new Color(0, 0, 0), 0.1f).setEase(LeanTweenType.easeShake).setRepeat(10).setOnComplete(invincibleEnd);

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
}
