/*
 * Holds a direction value for an environment object, -1 until assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockedEnv : MonoBehaviour
{
    public int objectDir;

    public BlockedEnv()
    {
        objectDir = -1;
    }
}
