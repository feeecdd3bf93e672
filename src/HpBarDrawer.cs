/*
 * Draws stacked shield, health and energy bars for each unit in GameManager.UnitValueList with
 * immediate-mode GL after rendering; Unity calls OnPostRender only on scripts attached to a
 * camera. A QUADS pass fills each bar in its unit's colors. A LINES pass then draws a leader line
 * from the unit to its bar anchor and translucent white outlines sized by the maximum values. Both
 * passes skip the same units and step rows the same way, so each fill lines up with its outline.
 */
using UnityEngine;

public class HpBarDrawer : MonoBehaviour {
	
	public static Material mLineMaterial;
	
	private static Color mTransparentWhite = new Color(1.0f, 1.0f, 1.0f,0.5f);
	
	//****************
	// add line
	//****************
	public static void addLine(Vector3 startPosition, Vector3 endPosition, Color color)
	{}
	
	public float BarHeight = 0.1f;
	public float BarGap = 0.02f;
	public float BarWidthPer100 = 0.2f;
	
	public bool mIsReverse;
	
	void Start()
	{
		float t_angle = Camera.main.transform.rotation.eulerAngles.z;
		// A camera rolled 180 degrees flips the screen, so the height, gap, widths and anchor
		// offset are all negated to keep the same on-screen layout.
		mIsReverse = Mathf.Approximately(t_angle, 180) || Mathf.Approximately(t_angle,-180);
		
		if(mIsReverse)
		{
			BarHeight = -BarHeight;
			BarGap = -BarGap;
		}
	}
	
	//******************
	// On Post Render
	//******************
	void OnPostRender()
	{
		CreateMaterial();
		
        GL.PushMatrix();
        mLineMaterial.SetPass(0);
        
		
		
		// Counted once and reused by both passes.
		int t_unitCount = GameManager.UnitValueList.Count;
		GL.Begin(GL.QUADS);
		for(int i = 0; i < t_unitCount; i++ )
		{
			UnitValue t_unitValue = GameManager.UnitValueList[i];
			
			if(null == t_unitValue ||
				!t_unitValue.canShowHPBar() ||
				null == t_unitValue.transform
			  )
			{
				continue;
			}
			
			
			float t_barWidth = 0f;
			float t_y = 0f;
			
			Vector3 t_barPos;
			
			if(mIsReverse)
			{
				t_barPos = t_unitValue.transform.position-t_unitValue.HPBarPos;
			}
			else
			{
				t_barPos = t_unitValue.transform.position+t_unitValue.HPBarPos;
			}
			
			if(t_unitValue.MaxShieldPoint >0)
			{
				// Width is the value times BarWidthPer100/100 world units: with BarWidthPer100
				// 0.2, 250 points gives 0.5.
				t_barWidth = t_unitValue.ShieldPoint * (0.01f*BarWidthPer100);
				if(mIsReverse)
				{
					t_barWidth = -t_barWidth;
				}
								
				GL.Color(t_unitValue.ShieldGageFillColor);
				// Vertices run top-left, top-right, bottom-right, bottom-left, one quad per bar.
				GL.Vertex3(t_barPos.x, t_barPos.y 			- t_y	,0f);
				GL.Vertex3(t_barPos.x+t_barWidth, t_barPos.y 		- t_y	,0f);
				GL.Vertex3(t_barPos.x+t_barWidth, t_barPos.y		- t_y	- BarHeight,0f);
				GL.Vertex3(t_barPos.x, t_barPos.y 			- t_y	- BarHeight,0f);
				
				// Only bars that exist take a row. With the defaults each row is 0.1 high plus a
				// 0.02 gap, so the health bar starts at 0 without a shield and at -0.12 with one.
				t_y += BarHeight +BarGap;
			}
			
			if(t_unitValue.MaxHealthPoint >0)
			{
				// Health is clamped to 0..MaxHealthPoint so its fill stays inside its outline; HP
				// 120 of 100 draws as 100.
				float t_clampedHp = t_unitValue.HealthPoint;
				if(t_unitValue.HealthPoint<0)
				{
					t_clampedHp = 0f;
				}
				else if(t_unitValue.HealthPoint>t_unitValue.MaxHealthPoint)
				{
					t_clampedHp = t_unitValue.MaxHealthPoint;
				}
				
				
				t_barWidth = t_clampedHp * (0.01f*BarWidthPer100);
				if(mIsReverse)
				{
					t_barWidth = -t_barWidth;
				}
								
				GL.Color(t_unitValue.HPBarFillColor);
				GL.Vertex3(t_barPos.x, t_barPos.y 			- t_y	,0f);
				GL.Vertex3(t_barPos.x+t_barWidth, t_barPos.y 		- t_y	,0f);
				GL.Vertex3(t_barPos.x+t_barWidth, t_barPos.y		- t_y	- BarHeight,0f);
				GL.Vertex3(t_barPos.x, t_barPos.y 			- t_y	- BarHeight,0f);
				
				t_y += BarHeight +BarGap;
			}
			
			if(t_unitValue.MaxEnergyPoint >0)
			{
				t_barWidth = t_unitValue.EnergyPoint * (0.01f*BarWidthPer100);
				if(mIsReverse)
				{
					t_barWidth = -t_barWidth;
				}
								
				GL.Color(t_unitValue.EnergyGageFillColor);
				GL.Vertex3(t_barPos.x, t_barPos.y 			- t_y	,0f);
				GL.Vertex3(t_barPos.x+t_barWidth, t_barPos.y 		- t_y	,0f);
				GL.Vertex3(t_barPos.x+t_barWidth, t_barPos.y		- t_y	- BarHeight,0f);
				GL.Vertex3(t_barPos.x, t_barPos.y 			- t_y	- BarHeight,0f);
			}
		}
		GL.End();

		GL.Begin(GL.LINES);
		
		for(int i = 0; i < t_unitCount; i++ )
		{
			UnitValue t_unitValue = GameManager.UnitValueList[i];
			
			if(null == t_unitValue ||
				!t_unitValue.canShowHPBar() ||
				null == t_unitValue.transform
			  )
			{
				continue;
			}
			
			
			Vector3 t_barPos;
			
			if(mIsReverse)
			{
				t_barPos = t_unitValue.transform.position-t_unitValue.HPBarPos;
			}
			else
			{
				t_barPos = t_unitValue.transform.position+t_unitValue.HPBarPos;
			}
			// Leader line from the unit to its bar anchor, colored by whether the unit is in
			// combat.
			if(t_unitValue.unit.IsCombat)
			{
				GL.Color(t_unitValue.HPBarLineColorInCombat);
			}
			else
			{
				GL.Color(t_unitValue.HPBarLineColor);
			}
			GL.Vertex(t_unitValue.transform.position);
			GL.Vertex(t_barPos);
			
			
			GL.Color(mTransparentWhite);
			float t_barWidth = 0f;
			float t_startX = t_barPos.x;
			float t_endX = 0f;
			
			float t_startY = t_barPos.y;
			float t_endY = t_barPos.y - BarHeight;
			
			
			if(t_unitValue.MaxShieldPoint >0)
			{
				// Outline width comes from the maximum value, so a partial fill leaves part of the
				// frame empty; shield 50 of 200 fills a quarter of it.
				t_barWidth = t_unitValue.MaxShieldPoint * (0.01f*BarWidthPer100);
				if(mIsReverse)
				{
					t_barWidth = -t_barWidth;
				}
				
				t_endX = t_startX + t_barWidth;
				
				// GL.LINES pairs vertices, so each outline is four separate segments from eight
				// vertices.
				GL.Vertex3(t_startX, t_startY, 0f);
				GL.Vertex3(t_endX , t_startY, 0f);
				
				GL.Vertex3(t_endX , t_startY, 0f);
				GL.Vertex3(t_endX, t_endY, 0f);
				
				GL.Vertex3(t_endX, t_endY, 0f);
				GL.Vertex3(t_startX, t_endY, 0f);
				
				GL.Vertex3(t_startX, t_endY, 0f);
				GL.Vertex3(t_startX, t_startY, 0f);
				
				
				// Same row step as the fill pass.
				t_startY -= BarHeight + BarGap ;
				t_endY -= BarHeight + BarGap ;
			}
			
			if(t_unitValue.MaxHealthPoint >0)
			{
				t_barWidth = t_unitValue.MaxHealthPoint * (0.01f*BarWidthPer100);
				if(mIsReverse)
				{
					t_barWidth = -t_barWidth;
				}
				
				t_endX = t_startX + t_barWidth;
				
				GL.Vertex3(t_startX, t_startY, 0f);
				GL.Vertex3(t_endX , t_startY, 0f);
				
				GL.Vertex3(t_endX , t_startY, 0f);
				GL.Vertex3(t_endX, t_endY, 0f);
				
				GL.Vertex3(t_endX, t_endY, 0f);
				GL.Vertex3(t_startX, t_endY, 0f);
				
				GL.Vertex3(t_startX, t_endY, 0f);
				GL.Vertex3(t_startX, t_startY, 0f);
				
				
				t_startY -= BarHeight + BarGap ;
				t_endY -= BarHeight + BarGap ;
			}
			
			if(t_unitValue.MaxEnergyPoint >0)
			{
				t_barWidth = t_unitValue.MaxEnergyPoint * (0.01f*BarWidthPer100);
				if(mIsReverse)
				{
					t_barWidth = -t_barWidth;
				}
				
				t_endX = t_startX + t_barWidth;
				
				GL.Vertex3(t_startX, t_startY, 0f);
				GL.Vertex3(t_endX , t_startY, 0f);
				
				GL.Vertex3(t_endX , t_startY, 0f);
				GL.Vertex3(t_endX, t_endY, 0f);
				
				GL.Vertex3(t_endX, t_endY, 0f);
				GL.Vertex3(t_startX, t_endY, 0f);
				
				GL.Vertex3(t_startX, t_endY, 0f);
				GL.Vertex3(t_startX, t_startY, 0f);
			}
		}
		
		GL.End();
		GL.PopMatrix();
	}
    
	
    public static void CreateMaterial() 
	{
        // One material is shared by every instance and made on first use.
        if (mLineMaterial != null) 
		{	
			return;
		}
        mLineMaterial = new Material(Shader.Find("Lines/Colored Blended"));
    }
	
}
