/*
 * The saber hitbox owned by a DarthVader. Attack activates its GameObject and plays the swing, and
 * after 0.5 s a coroutine tells the parent to go idle, resets the saber clip and deactivates the
 * object again. Each live Enemy it touches raises fever by 10 and receives DieProcess with 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightSaber : MonoBehaviour
{
    public Animator m_animator;
    public DarthVader m_parent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Attack()
    {
        gameObject.SetActive(true);
        m_animator.Play("SaberAttack");
        // SetActive comes first because Unity cannot start a coroutine on an inactive GameObject.
        StartCoroutine(AttackWait());
    }

    IEnumerator AttackWait()
    {
        yield return new WaitForSeconds(0.5f);
        m_parent.SetIdle();
        m_animator.Play("SaberIdle");
        gameObject.SetActive(false);
    }

	private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("Enemy") == false)
            return;
        if (col.gameObject.GetComponent<Enemy>().m_Alive == true)
        {
            MonoSingleton<GameManager>.Instance.FeverUP(10);
            col.gameObject.GetComponent<Enemy>().DieProcess(ref col , 5);
        }
    }
}
