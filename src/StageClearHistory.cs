/*
 * Plain record pairing a stage number with its star count.
 */
using UnityEngine;

public class StageClearHistory
{
    public int stageNo;
    public int star;
}
