/*
 * Serializable row giving one cost-type reward triple with a probability and user type.
 */
using System;

[System.Serializable]
public class static_stage_reward_item
{
    public int reward_id;
    public int user_type;
    public int probability;
    public int cost_type;
    public int cost_id;
    public int cost_amount;
}
