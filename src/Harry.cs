/*
 * A Player that, on each attack, locks facing to CENTER, plays the attack animation and sound, and
 * spawns a pooled Umbrella at its position, then refills m_RemainFire with 2. SetIdle returns to
 * idle only while facing CENTER. Death lifts the sprite 2 units, drops it 10 through DieProcess2,
 * and calls GameEndProcess at once.
 */
using UnityEngine;

public class Harry : Player
{
    public override void Init()
    {
        m_speed = 4;
        m_DefaultReaminFire = 2f;
    }

    public override void Attack()
    {
        if (m_Direction != Direction.CENTER)
            m_Direction = Direction.CENTER;

        animator.Rebind();
        animator.Play("attack");
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("shotgun_Harry"));

        GameObject umbrella = MonoSingleton<ObjectPool>.Instance.GetGameObject<Umbrella>();
        umbrella.GetComponent<Umbrella>().Init(transform.position);

        m_RemainFire = m_DefaultReaminFire;
    }

    public void SetIdle()
    {
        if (m_Direction == Direction.CENTER)
            animator.Play("idle");
    }

    public override void DieProcess(string DieSCRfile)
    {
        m_bDie = true;
        LeanTween.moveY(gameObject, transform.position.y + 2f, 0.2f).setOnComplete(DieProcess2);
        MonoSingleton<GameManager>.Instance.GameEndProcess(DieSCRfile);
    }

    void DieProcess2()
    {
        LeanTween.moveY(gameObject, transform.position.y - 10, 0.2f);
    }
}
