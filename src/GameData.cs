/*
 * Serializable snapshot of a character's name, level, speed and position, all set in one step by
 * its constructor.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class GameData
{
    public string charName;
    public int level;
    public float speed;
    public Vector3 position;
   

    public GameData(string _name,int _level, float _speed, Vector3 _position)
    {
        charName = _name;
        level = _level;
        speed = _speed;
        position = _position;
    }
}
