using UnityEngine;

public class Game_EnemyBorn : MonoBehaviour {
	/// <summary>
	/// Counts spawns of num 6. It is only ever incremented here.
	/// </summary>
	public static int romacn;		// Romanesque count

	// Enemy Born
	public GameObject EnemyBorn(int id, int num, float x, float y, float z, bool die, float act0, float act1 = 0, GameObject parent = null) {
		GameObject asset = Resources.Load("Prefabs/Enemy") as GameObject;
		GameObject child = Instantiate(asset);

		// The enemy is parented before EBorn, which then sets its world position.
		child.transform.parent = this.transform;
		child.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		child.GetComponent<Game_EnemyCtrl>().EBorn(id, num, x, y, z, die, act0, act1, parent);
		if (num == 6) romacn++;

		return child;
	}

	// Destroy All Enemys
	public void DestroyEnemys() {
		foreach (Transform child in this.transform) {
			child.GetComponent<Game_EnemyCtrl>().DestroyEnemy();
		}
	}

	// Clash Enemys near the Screen
	public void ClashEnemys() {
		int i, n;
		float x, y, z;
		Game_EnemyCtrl en;

		n = transform.childCount;
		// n is read before the loop, so enemies spawned inside it are not visited.
		for (i = 0; i < n; i++) {
			en = transform.GetChild(i).GetComponent<Game_EnemyCtrl>();
			x = en.GetPos().x + en.GetCol(0);
			y = en.GetPos().y + en.GetCol(1);
			z = en.GetPos().z;
			// hit by attacks, not dying, not guarding
			if (en.GetHitT(1) != 1 || en.GetDie() || en.GetGuard()) continue;
			// where the blast is not cleared as off screen
			if (x - Game_FieldScrl.scrx < -60 || 460 < x - Game_FieldScrl.scrx
				|| y - Game_FieldScrl.scry < -60 || 300 < y - Game_FieldScrl.scry
				|| 400 < z) continue;
			// id -1 ties the spawn to no field slot. act0 2 makes EBorn scale it to 0.03.
			EnemyBorn(-1, 72, x, y, z, false, 2, 1);
		}
	}
}
