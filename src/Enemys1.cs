/*
 * Controls one regular zombie. Update applies gravity and calls MoveTo, which sets the state from
 * the distance to the player found in Start. FixedUpdate applies hits read from M_RegularBullet's
 * statics, destroys the zombie on death, moves the wander and plays the animation for the state.
 * Init ties it to an EnemySpawn1 counter.
 */
using UnityEngine;

public class Enemys1 : MonoBehaviour
{
	Transform m_transform;
	float m_movSpeed = 0.01f;
	float m_rotSpeed = 60f;
	protected NavMeshAgent m_agent;
	private GameObject player;
	private GameObject obj;
	private bool isShooting;
	private EnemyState enemyState;
	private CharacterController characterController;
	private float lastThinkTime;
	Vector3 targetPosition;
	public GameObject bloodObj;
	/// <summary>
	/// Five hits from the check in FixedUpdate take this to 0 and make the zombie Dead.
	/// </summary>
	private int enemyLife = 5;
	protected EnemySpawn1 m_spawn;
	public static float playerLife;
	public static int killZombieNum;
	guiController guiCon;
	Vector3 velocity = Vector3.zero;

	void Start ()
	{
		obj=this.transform.GetChild(0).gameObject;
		m_transform = transform;
		player = GameObject.Find("FPS Player Mobile"); 
		m_agent = this.GetComponent<NavMeshAgent>();
		characterController = GetComponent<CharacterController>();
		guiCon = GameObject.Find("GUI").GetComponent<guiController>();
	}

	void Update () 
	{
		characterController.Move(velocity * Time.deltaTime);
		// Gravity adds 10 units per second of downward speed after each move; one second in,
		// velocity.y is near -10.
		velocity.y -= Time.deltaTime * 10f;
		MoveTo();
		// Falling past -25 removes the zombie and lowers the spawner count, but it is not counted
		// as a kill.
		if(transform.position.y<=-25f)
			{
				m_spawn.m_enemyCount--;
				Destroy(this.gameObject);
			}
	}

	void MoveTo()
	{
		// The chase starts within 13 units; closer than 1.8 it attacks, unless a hit this frame
		// sets Hit.
		if (Vector3.Distance(obj.transform.position, player.transform.position) < 13f)
		{
			m_agent.SetDestination(player.transform.position);
			RotateTo();
			if(!isShooting)
			{
				enemyState = EnemyState.Walk;
			}
			else
			{	
				enemyState = EnemyState.Hit;
			}
			if(Vector3.Distance(obj.transform.position, player.transform.position) < 1.8f)
			{
				if(!isShooting)
				{
					enemyState = EnemyState.Attack;
					playerLife+=0.0005f;
					guiCon.Shot();
				}
				else
				{
					enemyState = EnemyState.Hit;
				}
			}
		}
		else
		{
			enemyState = EnemyState.Idle;
			if (Time.realtimeSinceStartup - lastThinkTime >= 3.0f)
			{
				// Gives 0 or 1, so after each 3 s pause it either stays idle or wanders to a point
				// within 3 units on x and z.
				int state = Random.Range(0, 2);
				if (state == 0)
				{
					enemyState = EnemyState.Idle;
				}
				else if (state == 1)
				{
					enemyState = EnemyState.Walking;
					Vector3 randomPos = new Vector3(Random.Range(-3f, 3f), 0, Random.Range(-3f, 3f));
					targetPosition = transform.position + randomPos;
				}
				lastThinkTime = Time.realtimeSinceStartup;
			}		
		}
		// A hit shows as the Hit state for one frame; FixedUpdate set it and this has read it.
		isShooting = false;
	}

	void RotateTo()
	{		
		Vector3 oldAngle = transform.eulerAngles;		
		transform.LookAt(player.transform);
		float targetAngle = transform.eulerAngles.y;
		
		// Caps turning at 60 degrees per second, 1 degree per frame at 60 frames per second.
		float deltaStep = m_rotSpeed * Time.deltaTime;
		float newAngle = Mathf.MoveTowardsAngle(oldAngle.y, targetAngle, deltaStep);
		
		transform.eulerAngles = new Vector3(0, newAngle, 0);
	}

	void FixedUpdate()
	{
		// The hit counts only for the instance whose position equals the hit object's position,
		// and clearing isShoot stops one shot counting twice.
		if(M_RegularBullet.isShoot && M_RegularBullet.hitInfo.transform.name == "zombie_regular(Clone)" && m_transform.position == M_RegularBullet.hitInfo.transform.position)
		{	
			isShooting = true;
			enemyLife--;
			ZombieDead();
			M_RegularBullet.isShoot = false;
		}

		// Checked in the same step as ZombieDead, before the next MoveTo can replace the state.
		if(enemyState == EnemyState.Dead)
		{
			if (enemyLife <= 0)
				{
					Instantiate(bloodObj, M_RegularBullet.hitInfo.point, Quaternion.identity);
				} 
			Destroy(this.gameObject);
		}

		if (this.enemyState == EnemyState.Walking) 
		{
			if (Vector3.Distance (transform.position, targetPosition) <= 0.5)
			{
				this.enemyState = EnemyState.Idle;
			} 
			else 
			{
				// Limits each physics step to 0.1 units, and the wander ends within 0.5 of the
				// target.
				Vector3 delta = Vector3.ClampMagnitude (targetPosition-transform.position, 0.1f);
				transform.LookAt (new Vector3 (targetPosition.x, transform.position.y, targetPosition.z));
				characterController.Move (delta);
				obj.animation.Play("walk1");
			}
		}

		if(this.enemyState==EnemyState.Idle)
		{
			obj.animation.Play("idle");
		}
		if(enemyState==EnemyState.Walk)
		{
			obj.animation.Play("walk1");
			this.transform.Translate(Vector3.forward* Time.deltaTime*0);
		}
		if(enemyState==EnemyState.Attack)
		{
			obj.animation.Play("attack2");
		}
		if(enemyState==EnemyState.Hit)
		{
			obj.animation.Play("hit");
		}
		
	}

	void ZombieDead()
	{
		 if (enemyLife <= 0)
			{
				enemyState = EnemyState.Dead;
				m_spawn.m_enemyCount--;
				killZombieNum++;
			}
	}

	/// <summary>
	/// This must run before the first kill. The spawner count goes up here and down once in
	/// ZombieDead, or in Update when the zombie falls away.
	/// </summary>
	public void Init(EnemySpawn1 spawn)
	{
		m_spawn = spawn;
		m_spawn.m_enemyCount++;
	}

	private enum EnemyState
	{
		Idle, Walking, Dead,Walk,Attack,Hit,
	}
}
