using UnityEngine;

public class EnemyDeathHandler : MonoBehaviour {

	// Wired to the enemy AI's death event: counts the kill towards StaticClass.targetEnemies and asks
	// RTenemy for the next enemy.
	public void OnDeath () {
		StaticClass.targetEnemies--;
		RTenemy.enemynumber++;
		RTenemy.spawnnext = true;
	}
}
