/*
 * Empty UI frame class that adds nothing to BaseUIFrame.
 */
using UnityEngine;

public class QuestUi : BaseUIFrame
{
    
}
