/*
 * Sets HealthPoint to 0 on every non-null enemy in GameManager.EnemyUnitList that has a UnitValue.
 */
using UnityEngine;

public class TestEnemyClear : MonoBehaviour {

	public void EnemyClear () {
		foreach( Transform unit in GameManager.EnemyUnitList )
		{
			if( unit == null )
				continue;

			UnitValue unitValue = unit.GetComponent<UnitValue>();
			if( unitValue != null )
			{
				unitValue.HealthPoint = 0;
			}
		}
	}
}
