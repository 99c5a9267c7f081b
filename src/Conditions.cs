/*
 * Holds twelve static flags that any component can set, such as the downward probes that mark
 * bottom contacts, and clears all of them at the start of each physics step.
 */
using UnityEngine;

public class Conditions : MonoBehaviour
{
   
   public static bool topcenter, 
                      leftCenter, 
                      bottomCenter, 
                      rightCenter, 
                      topLeftTop, 
                      topLeftLeft, 
                      topRightTop, 
                      topRightRight, 
                      bottomLefBottom, 
                      bottomLeftLeft, 
                      bottomRightBottom, 
                      bottomRightRight;

   /// <summary>
   /// The flags are cleared here and set in other components' LateUpdate, so a flag stays true from
   /// that frame until the next physics step.
   /// </summary>
   private void FixedUpdate()
   {
      topcenter = false; 
      leftCenter = false;
      bottomCenter = false;
      rightCenter = false;
      topLeftTop = false;
      topLeftLeft = false;
      topRightTop = false;
      topRightRight = false;
      bottomLefBottom = false;
      bottomLeftLeft = false;
      bottomRightBottom = false;
      bottomRightRight = false;
   }
}
