/*
 * Represents a locked upgrade slot driven by three animators. Set_Data records whether the slot is
 * open and its index. Set_Limite pushes that state straight to the animators. Open_Material plays
 * the open animation, and once the EffectController reports completion the slot is marked open and
 * Check_finish returns true. Clicks on a locked slot pass its index to Click_CallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Item_Upgrade_limite : BaseItemFrame 
{
    [SerializeField]
    Animator        Limite_Animator         = null;

    [SerializeField]
    Animator        Limite_Bottom_Animator  = null;

    [SerializeField]
    Animator        Limite_Bottom_Line_Animator = null;

    public Action<int> Click_CallBack = null;

    bool            Limite_Open     = false;
    bool            Check_Effect    = false;

    int limite_index = -1;

    static_synthesis_item limite_material = null;
	

	public override void Set_Data( object[] item_data )
	{
        Limite_Open = (bool)item_data[0];
        limite_index = (int)item_data[1];

        // Slots that are already open count as finished, so Check_finish is true without playing
        // anything.
        Check_Effect = Limite_Open;

        Set_Event_CallBack( Default_ClickEvent, null );
	}

    public override void Default_ClickEvent( BaseItemFrame item_obj )
    {
        if (Limite_Open)
        {
            return;
        }

        // Click_CallBack is called without a null check, so it must be assigned for locked slots.
        Click_CallBack(limite_index);
    }

    public void Set_Limite()
    {
        Limite_Animator.SetBool("is_open", Limite_Open);
        Limite_Animator.SetBool("is_effect", Limite_Open);
        Limite_Bottom_Animator.SetBool("is_open", Limite_Open);
        Limite_Bottom_Line_Animator.SetBool("is_open", Limite_Open);
    }

    public void Open_Material()
    {
        // The finish callback is registered before the animation starts so that completion sets
        // both flags.
        Limite_Animator.transform.GetComponent<EffectController>().Set_Finish(Finish_Effect);

        Limite_Animator.SetBool("is_open", true);
        Limite_Bottom_Animator.SetBool("is_open", true);
        Limite_Bottom_Line_Animator.SetBool("is_open", true);
    }

    private void Finish_Effect()
    {
        Limite_Open = true;
        Check_Effect = true;
    }

    public bool Check_finish()
    {
        return Check_Effect;
    }
}
