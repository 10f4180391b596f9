/*
 * User options: music and effects on by default, language empty.
 */
using System;

public class Setting
{
    public bool useBgm = true;
    public bool useFx = true;
    public String lang = String.Empty;
}
