/*
 * Tile flip and rotation flags sit in bits 24 to 26 and combine bitwise.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

[System.FlagsAttribute]
public enum tk2dTileFlags
{
    None = 0,
    FlipX = 1 << 24,
    FlipY = 1 << 25,
    Rot90 = 1 << 26,
}
