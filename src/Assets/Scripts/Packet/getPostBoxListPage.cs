/*
 * Serializable holder of an RPostBox list named presentList plus a retcode.
 */
using System.Collections.Generic;

[System.Serializable]
public class getPostBoxListPage
{
    public List<RPostBox>       presentList;
    public int                  retcode;
}
