using UnityEngine;

/// <summary>
/// The "test" weapon of EnemyCtrl2 (ITEM_E2, EnemyCtrl2 and EnemyCtrl2_BK) against CharacCtrl1:
/// test_E with its own instance and tag, so the two enemy kinds launch their own weapons.
/// </summary>
public class test_E2 : test_E {
	public static new test_E2 instance;

	void Awake() {
		instance = this;
		enemyTag = "ITEM_E2";
	}
}
