using UnityEngine;

public class GridUI : MonoBehaviour {
		public TextMesh Number;
		public TextMesh Info;
		public SpriteRenderer SprRenderer;
	
		/// <summary>
		/// Null dims the tile to grey. Magenta means both sides, blue player only, red enemy only.
		/// A non-null cell with no units leaves the text and colour unchanged.
		/// </summary>
		public void set(GridInfo info) {
				if (info == null) 
				{
						Info.text = string.Empty;
						Number.text = string.Empty;
						SprRenderer.color = new Color(0.1f, 0.1f, 0.1f, 0.3f);
				}
				else
				{
						string text = "\nPlayer Count : " + info.PlayerCount;
						text += "\nPlayer TotalPower : " + info.PlayerTotalPower;

						string text2 = "\nEnemy Count : " + info.EnemyCount;
						text2 += "\nEnemy TotalPower : " + info.EnemyTotalPower;

						if (info.IsExistEnemyPlatform) {
								text2 += "\nEnemy Platform is Exist!";
						}

						if (info.TargetOrder > 0) {
								Number.text = info.TargetOrder + string.Empty;
						}
						else {
								Number.text = string.Empty;
						}

						if (info.PlayerCount > 0 && info.EnemyCount > 0) {
								Info.text = text + "\n\n" +  text2;
								SprRenderer.color = new Color(1, 0.1f, 1, 0.85f);
						}
						else if(info.PlayerCount > 0) {
								Info.text = text;
								SprRenderer.color = new Color(0.1f, 0.1f, 1, 0.65f);
						}
						else if (info.EnemyCount > 0)  {
								Info.text = text2;
								SprRenderer.color = new Color(1, 0.1f, 0.1f, 0.65f);
						}
				}
		}
}
