/*
 * Holds an inspector-editable list of waves, each giving an enemy level, a delay and a TP value.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WaveData {
    public int EnemyLevel;
    public float Delay;
    public int TP;
}
public class DefenceWaveData : MonoBehaviour{
    public List<WaveData> WaveDataList = new List<WaveData>();
}
