/*
 * Arther has two forms and survives one hit. In NORMAL form it moves at 2 and refills m_RemainFire
 * with 1.8. The first DieProcess turns it into SKELETON, with speed 4, refill 0.8 and the skeleton
 * walk animation, and it ignores further hits until a colour shake repeated 10 times ends. A hit
 * in SKELETON form outside that window ends the game. Each attack snaps facing to CENTER, plays
 * the current form's idle clip and launches a Spear with speed 10.
 */
using UnityEngine;

public class Arther : Player
{
    bool m_invincible = false;
    private ArtherType m_Type;

    float m_normalSpeed = 2f;
    float m_skeletonSpeed = 4f;

    float m_normalRemainFire = 1.8f;
    float m_skeletonRemainFire = 0.8f;
    public override void Init()
	{
        m_speed = m_normalSpeed;
        m_RemainFire = m_DefaultReaminFire = m_normalRemainFire;
        m_Type = ArtherType.NORMAL;
        walkAniName = "walk";
        m_invincible = false;
    }

    public override void Attack()
    {
        if(m_Direction != Direction.CENTER)
            m_Direction = Direction.CENTER;

        if (m_Type == ArtherType.NORMAL)
        {
            animator.Rebind();
            animator.Play("idle");
        }
        else
        {
            animator.Rebind();
            animator.Play("skleton_idle");
        }

            

        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Oldman"));

        GameObject spear = MonoSingleton<ObjectPool>.Instance.GetGameObject<Spear>();
        spear.GetComponent<Spear>().Init(transform.position, 10);

        m_RemainFire = m_DefaultReaminFire;
    }
    
    public override void DieProcess(string DieSCRfile)
	{
        if (m_invincible == false)
        {
            if (m_Type == ArtherType.NORMAL)
            {
                m_speed = m_skeletonSpeed;
                m_RemainFire = m_DefaultReaminFire = m_skeletonRemainFire;
                m_Type = ArtherType.SKELETON;
                walkAniName = "skleton_walk";
                animator.Play("hit");

                m_invincible = true;
                // Ten repeats of a 0.1 s shake give roughly a second of invincibility, and
                // invincibleEnd clears the flag when the tween completes.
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
}
