/*
 * Static helpers shared across the game: a z-flattening vector copy, a coroutine that reveals text
 * on a label line by line, level-based damage scaling, bulk child activation and two-decimal
 * number formatting.
 */
using System;
using System.Collections;
using UnityEngine;

public static class Utils
{
   public static Vector3 GetVectorZeroZ(Vector3 vec)
   {
      return new Vector3(vec.x, vec.y, 0);
   }

   public static IEnumerator UILabelLineShow(UILabel label, string text)
   {
      // The static flag lets only one reveal run at a time across all labels. Later calls while
      // one runs end at once.
      if(label == null || text.Length < 1 || mIsLabelShowing)
      {
         yield break;
      }
      mIsLabelShowing = true;
      yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.4f));
      string[] statusArray = text.Split('\n');
      for(int count = 0; count < statusArray.Length; ++count)
      {
         if(statusArray[count].Length <1 )
         {
            continue;
         }
         yield return new WaitForSeconds(0.2f);
         label.text += statusArray[count] + "\n";
      }
      mIsLabelShowing = false;
   }

   private static bool mIsLabelShowing = false;

   /// <summary>
   /// Compound mode multiplies once per level above 1, so 10 at rate 1.1 and level 3 gives 12.1.
   /// Linear mode adds the same step each level: 10 + 10*0.1*2 = 12. Level 1 or lower returns
   /// initDamage in both modes.
   /// </summary>
   public static float CalcLevelDamage(float initDamage, float increaseRate, int level, bool isCompound = true)
   {
      if(isCompound)
      {
         float result = initDamage;
         for(int count = 2; count <= level; ++count)
         {
            result *= increaseRate;
         }

         return result;
      }
      else
      {
         if(level < 1)
            level = 1;
         return (initDamage + (initDamage * (increaseRate - 1) * (level - 1)));
      }
   }

   public static void SetActiveAllChild(this GameObject target, bool isActive)
   {
      int childCount = target.transform.childCount;
      for(int count = 0; count < childCount; ++count)
      {
         target.transform.GetChild(count).gameObject.SetActive(isActive);
      }
   }

   public static string GetFloatUnderTwo(float number)
   {
      // Up to two decimals, trailing zeros dropped: 3.456 gives "3.46" and 2.0 gives "2".
      return string.Format("{0:0.##}", number);
   }
}
