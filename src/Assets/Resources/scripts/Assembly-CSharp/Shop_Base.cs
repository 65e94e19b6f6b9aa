/*
 * Shop list base; subclasses build their slots once, tracked by initialize, and reset them.
 */
using UnityEngine;

public abstract class Shop_Base : MonoBehaviour 
{
    protected bool initialize;

    public abstract void Create_List();
    public abstract void Reset_Data();
}
