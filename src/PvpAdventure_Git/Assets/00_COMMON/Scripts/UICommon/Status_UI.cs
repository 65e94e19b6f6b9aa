/*
 * Shows six stats as labels with per-stat colors. The int overloads store the numbers in
 * Status_Values and forward their text to the string overload, which writes the labels and
 * reapplies the colors. The other overloads unpack a monster, an item or an array in the same
 * order. Set_Diff_Values subtracts the stored numbers from another monster's stats and displays
 * each difference as rich text colored by its sign.
 */
using UnityEngine;

using UnityEngine.UI;

public class Status_UI : MonoBehaviour
{
	/// <summary>
	/// Values double as indexes into Status_Values, Status_Colors and the int[] overload; END
	/// equals the count, 6.
	/// </summary>
	public enum TYPE
	{
		ATT = 0, HP , SPD , LUK, DEF, SP, END
	}
	[SerializeField]
	private Text lb_Att;
	[SerializeField]
	private Text lb_Hp;
	[SerializeField]
	private Text lb_Luk;
	[SerializeField]
	private Text lb_Def;
	[SerializeField]
	private  Text lb_Sp;

	/// <summary>
	/// Entry i colors both the label and Status_title[i] of the stat whose TYPE value is i.
	/// </summary>
	[SerializeField]
	private Color[] Status_Colors = new Color[]
	{
		Color.blue, new Color(165, 255, 137), new Color(255, 252, 141), new Color(255, 199, 235), new Color(143, 176, 255),new Color(232,129,255)
	};

    [SerializeField]
    private Text[] Status_title;

	/// <summary>
	/// Last numbers passed to the int overload; Set_Diff_Values measures against them.
	/// </summary>
	private int[] Status_Values = new int[6];

	/// <summary>
	/// Redisplays the stored numbers.
	/// </summary>
	public void Set_Value()
	{
		Set_Value(Status_Values[(int)TYPE.ATT].ToString(), Status_Values[(int)TYPE.HP].ToString(), Status_Values[(int)TYPE.SPD].ToString(), Status_Values[(int)TYPE.LUK].ToString(), Status_Values[(int)TYPE.DEF].ToString(), Status_Values[(int)TYPE.SP].ToString());
	}
	public void Set_Value(MonsterInfo monsterinfo)
	{
		Set_Value(monsterinfo.att.Value, monsterinfo.hp.Value, monsterinfo.speed.Value, monsterinfo.luck.Value, monsterinfo.def.Value, monsterinfo.sp.Value);
	}
	public void Set_Value(ItemInfo iteminfo)
	{
		Set_Value(iteminfo.Attack.Value, iteminfo.Hp.Value, iteminfo.Speed.Value, iteminfo.Lucky.Value, iteminfo.Defend.Value, iteminfo.sp.Value);
	}
	public void Set_Value(int[] values)
	{
		// Arrays of any length other than 6 are ignored and leave the display unchanged.
		if(values.Length != 6)
		{
			return;
		}

		Set_Value(values[(int)TYPE.ATT], values[(int)TYPE.HP], values[(int)TYPE.SPD], values[(int)TYPE.LUK], values[(int)TYPE.DEF], values[(int)TYPE.SP]);
	}
	public void Set_Value(int att, int hp , int spd , int luk , int def , int sp)
	{
		Status_Values[(int)TYPE.ATT] = att;
		Status_Values[(int)TYPE.HP] = hp;
		Status_Values[(int)TYPE.LUK] = luk;
		Status_Values[(int)TYPE.DEF] = def;
		Status_Values[(int)TYPE.SP] = sp;
		Set_Value(att.ToString(), hp.ToString(), spd.ToString(), luk.ToString(), def.ToString(), sp.ToString());
	}

	/// <summary>
	/// Takes already formatted text, so both plain numbers and the colored diff strings pass
	/// through here.
	/// </summary>
	public void Set_Value(string att, string hp, string spd, string luk ,string def, string sp)
	{

		lb_Att.text = att;
		lb_Hp.text = hp;
		lb_Luk.text = luk;
		lb_Def.text = def;
		lb_Sp.text = sp;

        Set_Color();
        
	}
	/// <summary>
	/// Does not update the stored numbers, so repeated calls compare against the same base.
	/// Example: stored attack 100 and monster attack 120 show a green "+20".
	/// </summary>
	public void Set_Diff_Values(MonsterInfo diff_monster)
	{
		var att = diff_monster.att.Value - Status_Values[(int)TYPE.ATT];
		var hp = diff_monster.hp.Value - Status_Values[(int)TYPE.HP];
		var spd = diff_monster.speed.Value - Status_Values[(int)TYPE.SPD];
		var luk = diff_monster.luck.Value - Status_Values[(int)TYPE.LUK];
		var def = diff_monster.def.Value - Status_Values[(int)TYPE.DEF];
		var sp = diff_monster.sp.Value - Status_Values[(int)TYPE.SP];

		Set_Value(convert_to_color(att), convert_to_color(hp), convert_to_color(spd), convert_to_color(luk), convert_to_color(def), convert_to_color(sp));


	}

	/// <summary>
	/// Example: -3 gives "&lt;color=#ff0000&gt;-3&lt;/color&gt;", 5 gives
	/// "&lt;color=#00ff00&gt;+5&lt;/color&gt;", 0 gives white "0". Negatives get their minus sign
	/// from the number itself.
	/// </summary>
	private string convert_to_color(int value)
	{
		string format = "<color={0}>{1}{2}</color>";
		string sign = string.Empty;
		string color = string.Empty;

		if (value < 0f)
		{
			color = "#ff0000";
		}
		else if (value > 0f)
		{
			sign = "+";
			color = "#00ff00";
		}
		else
		{
			color = "#ffffff";
		}

		return string.Format(format, color, sign, value);
	}

    private void Set_Color()
    {
		// Status_title may hold null gaps, but must not be longer than Status_Colors.
		for(int i = 0 ; i < Status_title.Length ; ++i)
		{
			if (Status_title[i] != null)
				Status_title[i].color = Status_Colors[i];
		}

        lb_Att.color = Status_Colors[(int)TYPE.ATT];
        lb_Hp.color = Status_Colors[(int)TYPE.HP];
        lb_Luk.color = Status_Colors[(int)TYPE.LUK];
        lb_Def.color = Status_Colors[(int)TYPE.DEF];
        lb_Sp.color = Status_Colors[(int)TYPE.SP];
    }

}
