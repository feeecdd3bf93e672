/*
 * Circular warp areas kept in a static list while they live. Start sets the radius from the
 * attached Parts level, registers the region and creates a warp-zone visual. ShowZone and HideZone
 * tween every region's visual open or shut, and isInPosition tests a point against the leveled
 * radius.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarpRegion : MonoBehaviour
{
   public static List<WarpRegion> RegionList = new List<WarpRegion>();
   public GameObject WarpZonePrefab;

   public float Radius = 1;
   private float mRadiusScale = 3.6f;
   public float IncreaseRate = 1.1f; 
   public float LeveledRadius = 5;
   private GameObject mWarpZone;
   
   private static GameObject LoadedWarpZonePrefab;

   /// <summary>
   /// With IncreaseRate at or below 1, the level has no effect and the radius stays at Radius.
   /// </summary>
   public void SetLevel(short level)
   {
      LeveledRadius = Radius;
      if(IncreaseRate > 1.0f)
      {
         LeveledRadius = CalcLevelRange(Radius, IncreaseRate, level);
      }
   }

   /// <summary>
   /// Compounds once per level above 1: a radius of 5 at rate 1.1 and level 3 gives 5 * 1.1 * 1.1 =
   /// 6.05.
   /// </summary>
   float CalcLevelRange(float initRadius, float increaseRate, short level)
   {
      float result = initRadius;
      for(int count = 2; count <=level; ++count)
      {
         result *= increaseRate;
      }
      
      return result;
   }

   public bool isInPosition(Vector3 pos)
   {
      float x = transform.position.x - pos.x;
      float y = transform.position.y - pos.y;
    
      // Uses x and y only, and the check is inclusive, so a point exactly on the edge counts.
      // Squared values avoid a square root.
      if(x * x + y * y <= LeveledRadius * LeveledRadius)
      {
         return true;
      }
      return false;
   }

   void Start()
   {
      Parts parts = GetComponent<Parts>();
      
      if(parts == null)
      {
         SetLevel(1);
      }
      else
      {
         SetLevel(parts.Level);
      }
      RegionList.Add(this);
      
      //warpzone run
      if(WarpZonePrefab != null)
      {
         mWarpZone = Instantiate(WarpZonePrefab, transform.position, Quaternion.identity);
      }
      else
      {
         if(LoadedWarpZonePrefab == null)
         {
            // Loaded once and cached in the static field, so every later region reuses it.
            LoadedWarpZonePrefab = Resources.Load("Prefabs/UI/WarpZone") as GameObject;
         }
         mWarpZone = Instantiate(LoadedWarpZonePrefab, transform.position, Quaternion.identity);
         mWarpZone.transform.SetParent(transform);
         // The target scale is the prefab's local x scale times the diameter (radius * 2), so
         // ShowZone grows the visual to the leveled size.
         mRadiusScale = mWarpZone.transform.localScale.x * LeveledRadius * 2;
      }
   }

   void OnDestroy()
   {
      RegionList.Remove(this);
   }

   public string getStatus()
   {
      string result = string.Empty;
      if(LeveledRadius> 0)
      {
         result += Localization.Get("ID_PARTS_WARPRANGE") + " : " + LeveledRadius;
      }
      return result;
   }

   public static void ShowZone()
   {
      foreach(WarpRegion region in RegionList)
      {
         if(region.mWarpZone != null)
         {
            // Grows the zone to its stored scale over 0.5 s. HideZone shrinks it to zero, so the
            // object stays alive but cannot be seen.
            iTween.ScaleTo(region.mWarpZone, new Vector3(region.mRadiusScale, region.mRadiusScale, 1), 0.5f);
         }
      }
   }

   public static void HideZone()
   {
      foreach(WarpRegion region in RegionList)
      {
         if(region.mWarpZone != null)
         {
            iTween.ScaleTo(region.mWarpZone, new Vector3(0, 0, 1), 0.5f);
         }
      }
   }

}
