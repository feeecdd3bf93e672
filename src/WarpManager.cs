/*
 * Fills a shared warp-energy pool each physics step, capped at MaxWarpEnergy, and exposes the most
 * recently awakened instance through Instance.
 */
using UnityEngine;

public class WarpManager : MonoBehaviour
{
   private static WarpManager instance = null;

   public static WarpManager Instance
   {
      get { return instance; }
   }

   public float CurrentWarp = 0.0f;
   public float MaxWarpEnergy = 10;
   public bool IsAddWarp = true;
   public float AddWarp = 0.06f;

   void Awake()
   {
      instance = this;
   }

   public void FixedUpdate ()
   {
      if(IsAddWarp)
      {
         // At Unity's default 0.02 s step, 0.06 per step is 3 per second, so the default pool of
         // 10 fills in about 3.3 seconds.
         CurrentWarp += AddWarp;
         if(CurrentWarp > MaxWarpEnergy)
         {
            CurrentWarp = MaxWarpEnergy;
         }
      }
   }
}
