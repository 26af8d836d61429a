/*
 * A Player whose attack locks facing to CENTER, plays the saber animation and sound, and activates
 * the LightSaber hitbox, which later calls SetIdle itself. The refill for m_RemainFire is 1 and
 * drops to 0.5 between FeverStart and FeverEnd. Death uses the same rise-then-fall tween and calls
 * GameEndProcess.
 */
using UnityEngine;

public class DarthVader : Player
{
    public LightSaber m_Saber;
    public override void Init()
	{
        m_speed = 5;
        m_DefaultReaminFire = 1f;
    }

    public override void Attack()
    {
        if (m_Direction != Direction.CENTER)
            m_Direction = Direction.CENTER;

        animator.Play("attack");
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Lightsaber"));
        m_Saber.Attack();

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

	public override void FeverStart()
	{
        m_RemainFire = m_DefaultReaminFire = 0.5f;
    }

	public override void FeverEnd()
	{
        m_RemainFire = m_DefaultReaminFire = 1f;
    }
}
