using UnityEngine;

/// <summary>
/// Spawns fat zombies (Enemys) at its place, one each m_spawnTime seconds
/// while fewer than m_maxEnemy are alive.
/// </summary>
public class EnemySpawn : MonoBehaviour
{
	public GameObject m_enemy;
	public int m_enemyCount = 0;
	public int m_maxEnemy = 3;
	public float m_spawnTime = 5f;
	float m_timer = 0;

	void Update ()
	{
		m_timer -= Time.deltaTime;
		if (m_timer <= 0 && m_enemyCount < m_maxEnemy)
		{
			m_timer = m_spawnTime;
			GameObject obj = (GameObject)Instantiate(m_enemy, transform.position, transform.rotation);
			obj.GetComponent<Enemys>().Init(this);
		}
	}
}
