/*
 * Serializable holder of a serial string list and an integer retcode.
 */
using System.Collections.Generic;

[System.Serializable]
public class requestSerialCode
{
    public List<string>         serial;                     // [0] PS4, [1] XBOX
    public int                  retcode;
}
