using System;

// the effect prefabs a monster plays, by EEffectType (MonsterController.EffectList)
[Serializable]
public class MonsterEffectList
{
	public string[] EffectNames = { "prefab_eff_boss_summons" };

	public string GetEffectName(EEffectType type)
	{
		int index = (int)type;
		return index < EffectNames.Length ? EffectNames[index] : string.Empty;
	}
}
