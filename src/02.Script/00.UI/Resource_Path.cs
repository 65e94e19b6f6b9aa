/*
 * Declares an empty class whose only constructor does nothing.
 */
using UnityEngine;

public class Resource_Path
{
    public Resource_Path()
    {

    }
}
