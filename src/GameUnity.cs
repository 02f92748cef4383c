/*
 * Shared enums; every one starts at zero, so an unset field of these types reads as its first
 * member.
 */
using UnityEngine;
using System;



public enum Platform
{
    Com =0,   Iphone,Android
}
public enum Type
{
    None = 0, Wood, Rock, Iron, Soldier, General
}
public enum BaseWeapon
{
    Null=0, Base, Buck, Iron, Bomb, Boomerang,Kite
};

public enum SpriteOrientation
{
    TopLeft,
    MiddleCenter,
    BotLeft,
    BotCenter,
    MiddleLeft
}
