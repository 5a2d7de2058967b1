using UnityEngine;

/// <summary>
/// An enemy soldier's health: each bullet takes one hp, shrinks the health bar and makes the
/// soldier hurt and shoot again. At hp 0, however it got there, the soldier dies once: its fire
/// stops and it counts as a kill toward the area's target.
/// </summary>
public class DamageManager : AS_BulletHiter {

	public int hp = 3;
	public GUITexture healthBar;
	int fullHp;
	float fullWidth;
	bool isDead;

	void Start () {
		fullHp = hp;
		fullWidth = healthBar.pixelInset.width;
	}

	public override void OnHit(RaycastHit hit, AS_Bullet bullet)
	{
		AddAudio (hit.point);
		base.OnHit (hit, bullet);
		if (hp > 0)
		{
			hp--;
			healthBar.pixelInset = new Rect (healthBar.pixelInset.x, healthBar.pixelInset.y, fullWidth * hp / fullHp, healthBar.pixelInset.height);
		}
		if (hp > 0)
		{
			if (GetComponent<EnemyPatrol> ())
			{
				GetComponent<EnemyPatrol> ().HurtAndShootAgain ();
			}
			if (GetComponent<EnemyRoaming> ())
			{
				GetComponent<EnemyRoaming> ().HurtAndShootAgain ();
			}
		}
	}

	void Update () {
		if (hp <= 0 && !isDead)
		{
			Die ();
		}
	}

	void Die()
	{
		isDead = true;
		foreach (MonoBehaviour enemy in new MonoBehaviour[] {GetComponent<EnemyPatrol> (), GetComponent<EnemyRoaming> ()})
		{
			if (enemy)
			{
				enemy.StopAllCoroutines ();
				enemy.enabled = false;
			}
		}
		GetComponent<Animator> ().SetTrigger ("die");
		GetComponent<BoxCollider> ().enabled = false;
		print ("enemy killed");
		GameManager.EnemyCount++;
		GameManager.enemiesKilled++;
		GameManager._instance.CheckTargets ();
	}
}
