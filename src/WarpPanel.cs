/*
 * Marks a rectangular panel area, shows it as an editor gizmo, and gives its bounds to other code
 * through the last awakened Instance.
 */
using UnityEngine;

public class WarpPanel : MonoBehaviour
{
   public Color GizmoColor = new Color(1, 0, 0, 0.3f);
   public Vector2 size = new Vector2(3, 5);

   public static WarpPanel Instance = null;

   void Awake()
   {
      Instance = this;
   }

   void OnDrawGizmos()
   {
      Gizmos.color = GizmoColor;
      Gizmos.DrawCube(transform.position, size);
   }

   public Bounds getBounds()
   {
      // The box is 4 units deep, so positions slightly off the panel's z still fall inside.
      return new Bounds(transform.position, new Vector3(size.x, size.y, 4));
   }

}
