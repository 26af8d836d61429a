/*
 * Prebuilds inactive instances of prefabs under one scene transform and lends them out by
 * component type. InitObjectPool decides which pools exist from the DataManager's owned monsters
 * and the selected character, calling Create for each; Create fills a fixed stack keyed by the
 * type's name. Callers then pair GetGameObject<T> to take an instance and Release<T> to return it,
 * using the same T so the same stack is hit. Pools never grow on demand, so sizes passed to Create
 * cap how many of a type can be active at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoSingleton<ObjectPool>
{
    /// <summary>
    /// Parent transform for every pooled instance, set by InitObjectPool and reused by Create and
    /// Release, so it must be assigned before any Create call.
    /// </summary>
    public Transform thisObject;

    //프리팹 오브젝트를 담을 HashTable
    public Hashtable objectpools = new Hashtable();

    void Start()
    {
    }

	// 오브젝트풀 초기화
	public void InitObjectPool()
    {
		// A scene object named "ObjectPool" must exist here; GameObject.Find returns null
		// otherwise and reading transform on it throws.
		this.thisObject = GameObject.Find("ObjectPool").transform;

        // Each monster index gates its pools, so a type never created here has no stack and later
        // GetGameObject or Release calls for it fail.
        if(MonoSingleton<DataManager>.Instance.GetMonsterData(0).m_bHave == true)
        {
            Create<Ghost_b>("Prefebs/Ghost_b", 10);
            Create<Ghost>("Prefebs/Ghost", 50);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(2).m_bHave == true)
        {
            Create<Bat_b>("Prefebs/Bat_b", 10);
            Create<Bat>("Prefebs/Bat", 20);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(1).m_bHave == true)
        {
            Create<Witch_b>("Prefebs/Witch_b", 10);
            Create<Apple_b>("Prefebs/Apple_b", 10);
            Create<Witch>("Prefebs/Witch", 10);
            Create<Apple>("Prefebs/Apple", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(3).m_bHave == true)
        {
            Create<Jack_b>("Prefebs/Jack_b", 10);
            Create<Jack>("Prefebs/Jack", 20);
            Create<Fire>("Prefebs/Fire", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(4).m_bHave == true)
        {
            Create<Mummy>("Prefebs/Mummy", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(5).m_bHave == true)
        {
            Create<Gargoyle>("Prefebs/Gargoyle", 30);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(6).m_bHave == true)
        {
            Create<Slime>("Prefebs/Slime", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(7).m_bHave == true)
        {
            Create<Gangsi>("Prefebs/Gangsi", 20);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(8).m_bHave == true)
        {
            Create<Mist>("Prefebs/Mist", 20);
            Create<MistObject>("Prefebs/MistObject", 20);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(9).m_bHave == true)
        {
            Create<SantaGhost>("Prefebs/SantaGhost", 10);
            Create<Mimic>("Prefebs/Mimic", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(10).m_bHave == true)
        {
            Create<Coffin>("Prefebs/Coffin", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(11).m_bHave == true)
        {
            Create<RingTV>("Prefebs/RingTV", 15);
            Create<Sadako>("Prefebs/Sadako", 15);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(12).m_bHave == true)
        {
            Create<VirgineGhost>("Prefebs/VirgineGhost", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(13).m_bHave == true)
        {
            Create<kabotBat>("Prefebs/kabotBat", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(14).m_bHave == true)
        {
            Create<Slimer>("Prefebs/Slimer", 10);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(15).m_bHave == true)
        {
            Create<Dokebi>("Prefebs/Dokebi", 3);
            Create<Stunner>("Prefebs/Stunner", 5);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(16).m_bHave == true)
        {
            Create<ArmorFox>("Prefebs/ArmorFox", 5);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(17).m_bHave == true)
        {
            Create<Jigsaw>("Prefebs/Jigsaw", 3);
            Create<Puzzle>("Prefebs/Puzzle", 5);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(18).m_bHave == true)
        {
            Create<Scream>("Prefebs/Scream", 5);
            Create<Bomb>("Prefebs/Bomb", 15);
        }

        if (MonoSingleton<DataManager>.Instance.GetMonsterData(19).m_bHave == true)
        {
            Create<Werewolf>("Prefebs/Werewolf", 5);
        }


        // Cross and, below, Ghost_Boss pools are created regardless of owned monsters or
        // character.
        Create<Cross>("Prefebs/Cross", 20);

        // Only one weapon pool is made per run; character values without a branch, such as 4 or 7,
        // create none.
        if (MonoSingleton<DataManager>.Instance.GetCharacter() == 0)
        {
            Create<Bullet>("Prefebs/Bullet", 20);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 1)
        {
            Create<Umbrella>("Prefebs/Umbrella", 5);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 2)
        {
            Create<Spear>("Prefebs/Spear", 20);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 3)
        {
            Create<Laser>("Prefebs/Laser", 5);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 5)
        {
            Create<BasketBall>("Prefebs/BasketBall", 20);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 6)
        {
            Create<FootBall>("Prefebs/FootBall", 20);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 8)
        {
            Create<HJAttack>("Prefebs/HJAttack", 10);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 9)
        {
            Create<Suriken>("Prefebs/Suriken", 10);
        }
        else if (MonoSingleton<DataManager>.Instance.GetCharacter() == 10)
        {
            Create<Adoken>("Prefebs/Adoken", 10);
        }

        Create<Ghost_Boss>("Prefebs/Ghost_Boss", 1);

    }

    // 오브젝트풀 생성
    public void Create<T>(string _resourcePath, int _Size)
    {
        // Loaded once and cloned _Size times; a wrong path yields a null source for every
        // Instantiate below.
        Object obj = Resources.Load(_resourcePath);

        // 저장할 공간을 미리 할당 > Stack의 용량을 프로그램이 동작하는 동안에 변화시키지 않기 위해서
        Stack<GameObject> newObjects = new Stack<GameObject>(_Size);

        for (int i = 0; i < _Size; i++)
        {
            // Instances start at the origin and inactive so they stay hidden until GetGameObject
            // activates them.
            GameObject gameObj = GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
            gameObj.SetActive(false);
            newObjects.Push(gameObj);
            gameObj.transform.parent = thisObject;
        }

        // Keys are the type's full name; Hashtable.Add throws on a duplicate key, so running
        // InitObjectPool twice, or creating one type twice, fails.
        objectpools.Add(typeof(T).ToString(), newObjects);
    }

    // 꺼내서 사용
    public GameObject GetGameObject<T>()
    {
        // Hashtable returns null for an unknown key, so requesting a type that was never created
        // throws on Pop.
        Stack<GameObject> pools = (Stack<GameObject>)objectpools[typeof(T).ToString()];
        // Stack.Pop throws once empty, so with Ghost sized 50, the 51st request before any Release
        // throws instead of instantiating more.
        GameObject popObj = pools.Pop();
        popObj.SetActive(true);

        return popObj;
    }

    // 넣기
    public void Release<T>(GameObject _gameObj)
    {
        Stack<GameObject> pools = (Stack<GameObject>)objectpools[typeof(T).ToString()];
        // Reparenting under the pool root undoes any parent the caller assigned while the object
        // was in use.
        _gameObj.transform.parent = thisObject;
        _gameObj.SetActive(false);
        // Nothing checks the object's origin or type, so releasing the wrong object or releasing
        // twice puts it into this stack and can make the stack exceed its initial size.
        pools.Push(_gameObj);
    }

}
