/*
 * Shows one stage-clear reward as a closed treasure box and plays its reveal. Create_Item clones
 * the prefab, fills it through Set_Data and parents it. The caller then either runs Start_Effect
 * or calls Open_Reward. Start_Effect's coroutine plays box effects and sounds keyed to rarity, may
 * swap the original item for a converted one, and ends in OnFinishAnimation. Open_Reward jumps
 * straight to the revealed state. Both paths end by invoking EndEffect_CallBack, so it must be
 * assigned first. The box and effects use the rarity of the reward's base type and id, while the
 * shown rarity icon and attribute come from its final type and id.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DataTableEnum;
using System;

public class Item_Stage_Clear : BaseItemFrame
{
    [SerializeField]
    Image reward_img        = null;

    [SerializeField]
    Image frame_img         = null;

    [SerializeField]
    Image attribute_img     = null;

    [SerializeField]
    Image rarity_img        = null;

    [SerializeField]
    Image box_img           = null;

    [SerializeField]
    Image orihalcon_img     = null;

	/// <summary>
	/// One object per reward type; Set_Data activates only the entry whose index equals the reward
	/// type's numeric value.
	/// </summary>
	[SerializeField]
	GameObject[] reward_icon = null;

    [SerializeField]
    Text reward_count        = null;

    // 보상 정보 데이터
    RReward rewardinfo       = null;

    // 보상 타입
    Ingame_Reward_Type reward_type;

    // 보상 순서 값
    int index;

    string[] boximage_names =
    {
        "UI_Box_gold",
        "UI_Box_silver",
        "UI_Box_silver"
    };

    /// <summary>
    /// Indexed directly by the rarity id from GetRarity, so entries 0 to 5 line up with rarity
    /// values 0 to 5.
    /// </summary>
    string[]    frameimage_names    =
    {
        "None",
        "FlameCommon",
        "FlameUnCommon",
        "FlameRare",
        "FlameSuperRare",
        "FlameLegend"
    };

    /// <summary>
    /// Indexed by the final item's rarity from GetRarityNewType in Open_Reward.
    /// </summary>
    string[]    RarityIconFileName  = 
    {
        "None",
        "Gacha_CommonIcon",
        "Gacha_UnCommonIcon",
        "Gacha_RareIcon",
        "Gacha_SuperRareIcon",
        "Gacha_LegendIcon"
    };

    /// <summary>
    /// Indexed by the original item's rarity when a ball or equipment reward was turned into
    /// orihalcon.
    /// </summary>
    string[]    OrihalconIconFileName =
    {
        "None",
        "Gacha_CommonOrihalconIcon",
        "Gacha_UnCommonOrihalconIcon",
        "Gacha_RareOrihalconIcon",
        "Gacha_SuperRareOrihalconIcon",
        "Gacha_SuperRareOrihalconIcon"
    };

    /// <summary>
    /// Invoked at the end of both Open_Reward and OnFinishAnimation with no null check, so the
    /// owner must assign it before either runs.
    /// </summary>
    public Action EndEffect_CallBack;

    /// <summary>
    /// 아이템의 정보를 표시한다.
    /// </summary>
    /// <param name="item_data"></param>
    public override void Set_Data(object[] item_data)
    {
        // Stops a reveal still running from an earlier use of this object; the name string matches
        // the one Start_Effect starts it with.
        StopCoroutine("Co_Start_Effect");

        // item_data[0] is the reward and item_data[1] its reward type as a boxed value.
        rewardinfo = (RReward)item_data[0];
        reward_type = (Ingame_Reward_Type)(int)item_data[1];

		if( reward_img != null )
		{
			reward_img.sprite = Util.LoadTextureToSprite( Util.Get_ImgPath( IMG_PATH_TYPE.BOX_IMAGE, boximage_names[index] ));
		}

		// Example: a reward type whose value is 2 leaves only reward_icon[2] active; a value past
		// the array's end leaves every icon inactive.
		for( int i = 0; i < reward_icon.Length; ++i )
		{
			if( reward_icon[i] != null )
			{
				reward_icon[i].SetActive(i == (int)reward_type );
			}
		}

		// The count text is prepared now but stays hidden until the reveal decides whether this
		// reward type shows a count.
		if (reward_count != null)
		{
			reward_count.gameObject.SetActive(false);
			reward_count.text = string.Format("<size=20>X</size>{0}", rewardinfo.amount);
		}

        int Rarity = GetRarity();
        // Base types other than ball and equipment give rarity -1 and fall through to copper; for
        // example rarity 5 gives gold, 3 silver and 2 copper.
        string box_path = (Rarity >= 4) ? "UI_Box_gold" : (Rarity == 3) ? "UI_Box_silver" : "UI_Box_copper";
        
        box_img.sprite = Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE, box_path));
    }

    /// <summary>
    /// Data is applied before parenting, and scale and position are set after LinkTransform so they
    /// are taken relative to the new parent.
    /// </summary>
    public static Item_Stage_Clear Create_Item(Ingame_Reward_Type type, RReward rewardinfo, Transform parent, Vector3 position, Vector3 scale)
    {
        JJDebug.Log(string.Format("{0}       {1}", rewardinfo.type, rewardinfo.id));
        GameObject obj              = ResourceManager.Instance.Prefab_Create("prefab_ui_item_stage_crear", false) as GameObject;
        Item_Stage_Clear itemObject = obj.GetComponent<Item_Stage_Clear>();

        itemObject.Set_Data(new object[] { rewardinfo, type });

        Util.LinkTransform(parent, itemObject.transform);

        obj.transform.localScale    = scale;
        obj.transform.localPosition = position;

        return itemObject;
    }

    public void Start_Effect()
    {
        // Started by name so Set_Data and Open_Reward can stop it with StopCoroutine using the
        // same string.
        StartCoroutine("Co_Start_Effect");
    }

    void Play_Gacha_Sound()
    {
        if (rewardinfo.base_type == (int)Ingame_Reward_Type.ball)
        {
            static_ball_item itemmaster = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(rewardinfo.base_id);
            SOUND_INDEX sound_index = SOUND_INDEX.none;
            switch (itemmaster.rarity_id)
            {
                case 1:
                case 2:
                    sound_index = SOUND_INDEX.se_gacha_rare_01_2;
                    break;
                case 3:
                    sound_index = SOUND_INDEX.se_gacha_rare_03;
                    break;
                case 4:
                    sound_index = SOUND_INDEX.se_gacha_rare_04;
                    break;
                case 5:
                    sound_index = SOUND_INDEX.se_gacha_rare_05;
                    break;
            }
        }
    }

    public void Open_Reward()
    {
        // Skips the animation: the reveal coroutine is stopped and the final look is set at once.
        StopCoroutine("Co_Start_Effect");
        string thumbnail_path = Util.BaseRewardToThumbnail(rewardinfo);
          
        // GetRarityNewType reads the final type and id, GetRarity the base ones; -1 from either
        // means the item is neither a ball nor equipment, and the matching rarity visuals are
        // skipped.
        int rare_transform_num  = GetRarityNewType();
        int rarity_num          = GetRarity();
        if (rare_transform_num >= 0)
        {
            // 레어도 변경 아이템의 변경 레어도를 표시한다.
            rarity_img.sprite = Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT, RarityIconFileName[rare_transform_num]));
            rarity_img.enabled = true;
            rarity_img.SetNativeSize();

            // 이미지 크기에 의해 중앙 정렬이 아니기에 중앙 정렬 강제 실행
            if( rare_transform_num == 1 || rare_transform_num == 3 || rare_transform_num == 5)
            {
                // For odd rarities the icon moves left by half its preferred width; for example, a
                // width of 60 moves x from 0 to -30.
                Vector3 pos = rarity_img.transform.localPosition;
                pos.x = rarity_img.transform.localPosition.x - (rarity_img.preferredWidth / 2f);
                rarity_img.transform.localPosition = pos;
            }

        }

        // The sprite name is built from the elemental id, so id 2 loads ui_attribute_2; non-ball
        // rewards return -1 and keep the icon hidden.
        if (GetAttribute() > 0)
        {
            // 속성 타입을 표시한다
            attribute_img.sprite = Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE, "ui_attribute_"+ GetAttribute() ));
            attribute_img.enabled = true;
        }

		if( reward_count != null )
		{
			// 아이템은 갯수 표시 하지 않음.
			reward_count.gameObject.SetActive(rewardinfo.type != (int)Ingame_Reward_Type.equipable_item && rewardinfo.type != (int)Ingame_Reward_Type.ball);
		}

		if( frame_img != null && rarity_num >= 0 )
		{
            frame_img.enabled = true;
			// 등급에 따라서 이미지 틀 표시
            frame_img.sprite = Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE, frameimage_names[rarity_num] ));
		}

		// 아이템 보상 이미지 표시

        reward_img.sprite = Util.LoadTextureToSprite(thumbnail_path);
        // Matches a ball or equipment base item whose final type is orihalcon: the item and frame
        // are dimmed and the orihalcon icon for the original rarity is laid over them.
        if (rewardinfo.base_type != (int)Ingame_Reward_Type.orihalcon && rewardinfo.type == (int)Ingame_Reward_Type.orihalcon && rarity_num >= 0)
        {
            reward_img.color = Color.gray;
            frame_img.color = Color.gray;
                   

            orihalcon_img.enabled = true;
            orihalcon_img.sprite = Util.LoadTextureToSprite(Util.Get_ImgPath(IMG_PATH_TYPE.BOX_IMAGE, OrihalconIconFileName[rarity_num]));
        }

        // Plays the change effect, then swaps the closed box for the item image.
        SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByObject("prefab_ui_sameitem_change", transform, null);
        reward_img.gameObject.SetActive(true);
        box_img.gameObject.SetActive(false);
        
        EndEffect_CallBack();
    }

    /// <summary>
    /// 현재 아이템 레어도를 순회한다.
    /// </summary>
    /// <returns>현재 아이템의 레어도를 반환한다.</returns>
    int GetRarity()
    {
        // Stays -1 for base types other than ball and equipment, and callers treat that as having
        // no rarity.
        int rarity_num = -1;

        if (rewardinfo.base_type == (int)Ingame_Reward_Type.ball)
        {
            rarity_num = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(rewardinfo.base_id).rarity_id;
        }
        else if (rewardinfo.base_type == (int)Ingame_Reward_Type.equipable_item)
        {
            rarity_num = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(rewardinfo.base_id).rarity_id;
        }
        return rarity_num;
    }

    /// <summary>
    /// 변경된 아이템의 레어도를 순회한다.
    /// </summary>
    /// <returns>현재 아이템의 레어도를 반환한다.</returns>
    int GetRarityNewType()
    {
        // Same lookup as GetRarity but keyed on the final type and id, which differ from the base
        // ones when the reward was converted.
        int rarity_num = -1;

        if (rewardinfo.type == (int)Ingame_Reward_Type.ball)
        {
            rarity_num = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(rewardinfo.id).rarity_id;
        }
        else if (rewardinfo.type == (int)Ingame_Reward_Type.equipable_item)
        {
            rarity_num = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(rewardinfo.id).rarity_id;
        }

        return rarity_num;
    }

    int GetAttribute()
    {
        // Only balls carry an element; every other type returns -1.
        int attribute_num = -1;

        if (rewardinfo.type == (int)Ingame_Reward_Type.ball)
        {
           attribute_num = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(rewardinfo.id).elemental_id;
        }

        return attribute_num;
    }

    IEnumerator Co_Start_Effect()
    {
        // The reveal counts as a conversion when base and final types differ, except that
        // base_type 0 never does; for example, a ball base with an orihalcon final type is a
        // change.
        bool change = rewardinfo.base_type != rewardinfo.type;
        change = (rewardinfo.base_type == 0) ? false : change;

        string reward_img_path = string.Empty;

        Play_Gacha_Sound();

        // On a change the base item is shown first with a count of 1, and the final thumbnail
        // replaces it later in the sequence.
        if (change)
            reward_img_path = Util.TypeIdCountToThumbnail(new TypeIdCount(rewardinfo.base_type, rewardinfo.base_id, 1));
        else
            reward_img_path = Util.RewardToThumbnail(rewardinfo);

        // The image is hidden while its sprite loads and is shown again once the chest effect
        // starts.
        reward_img.gameObject.SetActive(false);
        reward_img.sprite = Util.LoadTextureToSprite(reward_img_path);

        bool effectcheck = false;

        int rarity = GetRarity();
        string effectname = (rarity >= 4) ? "prefab_treasurechest_gold" : (rarity == 3) ? "prefab_treasurechest_silver" : "prefab_treasurechest_copper";
        // Rarity 0 is mapped to effect 1; every other value, including -1, goes into the name
        // unchanged.
        string effect_sub_name = string.Format("prefab_eff_ui_gacharesult_{0}", ((rarity == 0) ? 1 : rarity ) );
        SOUND_INDEX sound_index = (rarity >= 4) ? SOUND_INDEX.se_treasurechest_gold : (rarity == 3) ? SOUND_INDEX.se_treasurechest_silver : SOUND_INDEX.se_treasurechest_bronze;
        
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(sound_index);

        box_img.gameObject.SetActive(false);
        reward_img.gameObject.SetActive(true);

		// Only the main chest effect's finish callback sets effectcheck; the loop below waits for
		// it one frame at a time.
		GameObject effect = SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByObject(
			effectname, 
			this.transform, 
            () => effectcheck = true
			);
		SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByObject(
				effect_sub_name,
				this.transform, 
				null
				);

        while (!effectcheck) { yield return null; }
	

        if( reward_count != null )
        {
		    // 아이템은 갯수 표시 하지 않음.
			reward_count.gameObject.SetActive(rewardinfo.type  != (int)Ingame_Reward_Type.equipable_item && rewardinfo.type != (int)Ingame_Reward_Type.ball);
        }

        // Conversion sequence: wait half a second, hide the image, load the final thumbnail with
        // the change effect, wait half a second more, then show it.
        if (change)
        {
            yield return new WaitForSeconds(0.5f);
            reward_img.gameObject.SetActive(false);
            reward_img_path = Util.RewardToThumbnail(rewardinfo);
            reward_img.sprite = Util.LoadTextureToSprite(reward_img_path);
            SingletoneMonobehaviour<EffectManager>.Instance.ActiveEffectByObject("prefab_ui_sameitem_change", transform, null);
            yield return new WaitForSeconds(0.5f);
            reward_img.gameObject.SetActive(true);
        }
        else
        {
            // An unconverted ball opens the first-get popup and finishes only when the popup
            // closes; yield break keeps OnFinishAnimation from running a second time.
            if (rewardinfo.type == (int)Ingame_Reward_Type.ball)
            {
                SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_popup_first_get_ball", new object[] { rewardinfo.id }, 
                    (popupid,obj) =>
                    {
                        OnFinishAnimation();
                    });
                yield break;
            }
        }

        OnFinishAnimation();
    }

    public void OnFinishAnimation()
    {
        // Clears every effect EffectManager is playing, not only this item's, before notifying the
        // owner.
        SingletoneMonobehaviour<EffectManager>.Instance.DeactiveAllEffect();
        EndEffect_CallBack();
    }
}
