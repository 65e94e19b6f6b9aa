/*
 * Bundles a UI layer, a tag name and a parameter object into one record.
 */
using UnityEngine;

public class PushUiData
{
   public UI_LAYER UiLayer;
   public string TagName;
   public object Param;

   public PushUiData(UI_LAYER layer, string tagName, object param)
   {
      UiLayer = layer;
      TagName = tagName;
      Param = param;
   }
}
