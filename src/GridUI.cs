/*
 * Debug view of one grid cell. set(null) blanks the text and dims the sprite; otherwise the text
 * lists player and enemy counts and power, the number shows a positive target order, and the
 * colour shows which sides are present.
 */
using UnityEngine;

public class GridUI : MonoBehaviour {
		public TextMesh Number;
		public TextMesh Info;
		public SpriteRenderer SprRenderer;
	
		public void set(GridInfo info) {
				if (info == null) 
				{
						Info.text = string.Empty;
						Number.text = string.Empty;
						SprRenderer.color = new Color(0.1f, 0.1f, 0.1f, 0.3f);
				}
				else
				{
						string playerText = "\nPlayer Count : " + info.PlayerCount;
						playerText += "\nPlayer TotalPower : " + info.PlayerTotalPower;

						string enemyText = "\nEnemy Count : " + info.EnemyCount;
						enemyText += "\nEnemy TotalPower : " + info.EnemyTotalPower;

						if (info.IsExistEnemyPlatform) {
								enemyText += "\nEnemy Platform is Exist!";
						}

						if (info.TargetOrder > 0) {
								Number.text = info.TargetOrder + string.Empty;
						}
						else {
								Number.text = string.Empty;
						}

						// A cell holding both sides is magenta, player only is blue and enemy only
						// is red; a cell with neither keeps its earlier text and colour.
						if (info.PlayerCount > 0 && info.EnemyCount > 0) {
								Info.text = playerText + "\n\n" +  enemyText;
								SprRenderer.color = new Color(1, 0.1f, 1, 0.85f);
						}
						else if(info.PlayerCount > 0) {
								Info.text = playerText;
								SprRenderer.color = new Color(0.1f, 0.1f, 1, 0.65f);
						}
						else if (info.EnemyCount > 0)  {
								Info.text = enemyText;
								SprRenderer.color = new Color(1, 0.1f, 0.1f, 0.65f);
						}
				}
		}
}
